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
		Add<AdmobManager>(ad, m => WireAds(m, ctrl));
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
