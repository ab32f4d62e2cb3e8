// The host's scene builders: for each scene the game loads by name, the objects, components and inspector values
// that its scripts look up and read (no scene files; art is a blank placeholder).
using System;
using StandIn;
using UnityEngine;

public static partial class Scenes
{
	public const string Boot = "boot";

	public static void Register()
	{
		Runtime.RegisterScene(Boot, BuildBoot);
		Runtime.RegisterScene("logo", BuildLogo);
		RegisterFrontEnd();
		RegisterWorld();
		RegisterSamples();
	}

	static partial void RegisterFrontEnd();
	static partial void RegisterWorld();
	static partial void RegisterSamples();

	/// <summary>A new scene object, optionally under a parent and tagged.</summary>
	static GameObject Obj(string name, Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	static T Add<T>(GameObject go, Action<T> init = null) where T : Component
	{
		T c = go.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}
}
