// The boot scene (ResolutionChange and the objects kept across scenes) and the logo scene (SaveData).
using UnityEngine;

public static partial class Scenes
{
	static void BuildBoot()
	{
		Add<ResolutionChange>(Obj("ResolutionChange"));
		GameObject bgm = Obj("BgmManager");
		Add<AudioSource>(bgm);
		Add<BgmManager>(bgm);
		GameObject ad = Obj("AdMob");
		AdmobController ctrl = Add<AdmobController>(ad);
		Add<AdmobManager>(ad, m =>
		{
			m.OnInterstitialLoaded.AddListener(ctrl.OnInterstitialLoaded);
			m.OnInterstitialFailedToLoad.AddListener(ctrl.OnInterstitialFailedToLoad);
			m.OnInterstitialOpened.AddListener(ctrl.OnInterstitialOpened);
			m.OnInterstitialClosed.AddListener(ctrl.OnInterstitialClosed);
			m.OnInterstitialLeavingApp.AddListener(ctrl.OnInterstitialLeavingApp);
			m.OnRewardedVideoLoaded.AddListener(ctrl.OnRewardedVideolLoaded);
			m.OnRewardedVideoFailedToLoad.AddListener(ctrl.OnRewardedVideoFailedToLoad);
			m.OnRewardedVideoOpened.AddListener(ctrl.OnRewardedVideoOpened);
			m.OnRewardedVideoClosed.AddListener(ctrl.OnRewardedVideoClosed);
			m.OnRewardedVideoLeavingApp.AddListener(ctrl.OnRewardedVideoLeavingApp);
			m.OnRewardedVideoStarted.AddListener(ctrl.OnRewardedVideoStarted);
			m.OnRewardedVideoEnded.AddListener(ctrl.OnRewardedVideoEnded);
		});
	}

	static void BuildLogo()
	{
		Add<SaveData>(Obj("SaveData"));
	}
}
