// Ads (job 30): the game's AdmobController and AdmobManager on the boot scene's "AdMob" object over the ad stand-ins,
// and the AdMob plug-in's sample scene.
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>Each interstitial request ("Interstitial") and each ad put on screen, in order.</summary>
	static string Ads(string output)
	{
		return string.Join("|", output.Replace("\r", "").Split('\n').Where(l => l == "Interstitial" || l.StartsWith("ad: ")));
	}

	static AdmobController Controller => GameObject.Find("AdMob").GetComponent<AdmobController>();

	[Fact]
	public void TheLoadingScreenShowsTheAdMobInterstitialOnceTheCooldownIsOver()
	{
		Play.NewSaveFolder();
		string o = Play.Run(Scenes.Boot, "wait 3", "wait 121", "tap Girl", "wait 0.1");
		Assert.Contains("scene: load\nInterstitial\nad: AdMob interstitial\n", o.Replace("\r", ""));
	}

	[Fact]
	public void AnInterstitialWaitsOutThe120SecondCooldownUnlessTheCallerAddsIt()
	{
		string o = Play.Run(Scenes.Boot, "wait 3", "click AdMob OnInterstitial true",
			"wait 3", "click AdMob OnInterstitial false", "click AdMob OnInterstitial true",
			"wait 117", "click AdMob OnInterstitial false", "wait 4", "click AdMob OnInterstitial false");
		Assert.Equal("Interstitial|ad: AdMob interstitial|Interstitial|Interstitial|ad: AdMob interstitial|Interstitial|Interstitial|ad: AdMob interstitial", Ads(o));
	}

	[Fact]
	public void UnityAdsStandsInWhileNoAdMobInterstitialIsLoaded()
	{
		// Outside "world" the controller reloads the AdMob interstitial every 2 s; the second request comes before that.
		string o = Play.Run(Scenes.Boot, "wait 3", "click AdMob OnInterstitial true", "wait 0.2", "click AdMob OnInterstitial true",
			"wait 3", "click AdMob OnInterstitial false");
		Assert.Equal("Interstitial|ad: AdMob interstitial|Interstitial|ad: Unity Ads video|Interstitial", Ads(o));
	}

	[Fact]
	public void TheRewardIsGrantedAtOnceAndAShownVideoIsReloaded()
	{
		AdmobController.bRewardEnd = false;
		string o = Play.Run(Scenes.Boot, "wait 3", "click AdMob OnRewarded");
		Assert.True(AdmobController.bRewardEnd);
		Assert.DoesNotContain("ad: ", o);
		// AppLovin's "LOADEDREWARDED" message to "AdMob" asks AdMob for a rewarded video.
		Assert.True(Controller.IsLoadReward());

		AdmobController.bRewardEnd = false;
		o = Play.Run(Scenes.Boot, "wait 3", "click AdMob LoadReward", "click AdMob ShowReward");
		Assert.Contains("ad: AdMob rewarded video\nUser rewarded with: 1 reward\n", o.Replace("\r", ""));
		Assert.True(AdmobController.bRewardEnd);
		Assert.True(Controller.IsLoadReward());
	}

	[Fact]
	public void TheSampleScenesButtonsLogTheAdEventsInItsInfoLabel()
	{
		string o = Play.Run("admobsample", "click SampleSceneController LoadInterstitial", "click SampleSceneController ShowInterstitial",
			"click SampleSceneController LoadRewardedVideo", "click SampleSceneController ShowRewardedVideo",
			"click SampleSceneController ShowTopBanner", "click SampleSceneController HideBanner", "screen");
		Assert.Contains("InfoLabel: Info:\nInterstitial Loaded\nInterstitial opened\nInterstitial closed\nRewarded Video loaded\n"
			+ "Rewarded Video opened\nRewarded  Video started\nRewarded  Video ended. Get your reward!\nRewardedV ideo closed\n", o.Replace("\r", ""));
		Assert.Contains("ad: AdMob banner at Top\nad: AdMob banner hidden\n", o.Replace("\r", ""));
	}
}
