// The plug-ins' own sample scenes, under names the host gives them (no game code loads them): the AdMob wrapper's
// sample ("admobsample"), QuickSave's example ("quicksave") and TextMesh Pro's Benchmark03 ("benchmark03").
using System;
using StandIn;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.Admob;

public static partial class Scenes
{
	static partial void RegisterSamples()
	{
		Runtime.RegisterScene("admobsample", BuildAdmobSample);
		Runtime.RegisterScene("quicksave", BuildQuickSave);
		Runtime.RegisterScene("benchmark03", () => Add<Benchmark03>(Obj("Benchmark03")));
	}

	/// <summary>The sample's own AdmobManager, its events wired to the sample's info handlers; the buttons call the controller.</summary>
	static void BuildAdmobSample()
	{
		SampleSceneController s = Add<SampleSceneController>(Obj("SampleSceneController"), c => c.infoLabel = Label("InfoLabel", null, "Info:\n"));
		Add<AdmobManager>(Obj("AdmobManager"), m => WireAds(m, s));
	}

	/// <summary>The example's widgets; its buttons pass them to QuickSaveExample, each colour slider updates its channel and the image.</summary>
	static void BuildQuickSave()
	{
		Add<InputField>(Obj("StringInput"));
		Add<InputField>(Obj("IntInput"));
		Add<Toggle>(Obj("BoolToggle"));
		GameObject image = Obj("ColorImage");
		Add<Image>(image);
		QuickSaveExample q = Add<QuickSaveExample>(Obj("QuickSaveExample"), c => c.image = image);
		foreach ((string name, Action<GameObject> update) in new (string, Action<GameObject>)[] { ("SliderR", q.UpdateColorR), ("SliderG", q.UpdateColorG), ("SliderB", q.UpdateColorB) })
		{
			GameObject go = Obj(name);
			Add<Slider>(go, s => { s.value = 1f; s.onValueChanged.AddListener(_ => { update(go); q.UpdateColor(); }); });
		}
	}
}
