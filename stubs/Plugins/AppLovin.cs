// Stand-in for the AppLovin legacy Unity plug-in: loads succeed at once and events go by message to the listener object; no network.
// A shown ad prints an "ad:" line, as the host shows what is on screen.
using UnityEngine;

/// The interstitial counts as preloaded from InitializeSdk on (the SDK preloads it) and again after each show.
public static class AppLovin
{
	static string listener;
	static bool interstitialLoaded, rewardedLoaded;

	public static void InitializeSdk() { interstitialLoaded = true; }

	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }

	public static void LoadRewardedInterstitial()
	{
		rewardedLoaded = true;
		Send("LOADEDREWARDED");
	}

	public static bool HasPreloadedInterstitial() { return interstitialLoaded; }

	public static void ShowInterstitial() { StandIn.Runtime.Output.WriteLine("ad: AppLovin interstitial"); }

	public static bool IsIncentInterstitialReady() { return rewardedLoaded; }

	public static void ShowRewardedInterstitial()
	{
		rewardedLoaded = false;
		StandIn.Runtime.Output.WriteLine("ad: AppLovin rewarded video");
		Send("REWARDAPPROVEDINFO");
		Send("HIDDENREWARDED");
	}

	static void Send(string ev)
	{
		GameObject obj = listener == null ? null : GameObject.Find(listener);
		if (obj != null)
			obj.SendMessage("onAppLovinEventReceived", ev, SendMessageOptions.DontRequireReceiver);
	}
}
