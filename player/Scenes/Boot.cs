// The boot scene (ResolutionChange and the objects kept across scenes) and the logo scene (SaveData).
using UnityEngine;

public static partial class Scenes
{
	static void BuildBoot()
	{
		Add<ResolutionChange>(Obj("ResolutionChange"));
		Bgm();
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

	/// <summary>"BgmManager" with the tracks the game asks for by name and the three UI sounds.</summary>
	static void Bgm()
	{
		Add<BgmManager>(Obj("BgmManager"), b =>
		{
			b.BgmList = Clips("CR_Afternoon-Tea-Short_Loop", "CR_Afternoon Tea - FULL_Loop", "CR2_First_Date_FULL_Loop",
				"CR2_Missing_You_FULL_Loop", "CR2_Beautiful_Day_FULL_Loop", "MM_NOSFX_full", "ToTS_Dance with Death_Full");
			b.SeList = Clips("select", "decide", "save");
		});
	}

	static AudioClip[] Clips(params string[] names)
	{
		return System.Array.ConvertAll(names, n => new AudioClip { name = n });
	}

	static void BuildLogo()
	{
		Add<SaveData>(Obj("SaveData"));
	}
}
