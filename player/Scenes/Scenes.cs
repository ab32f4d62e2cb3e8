// The host's scene builders: for each scene the game loads by name, the objects, components and inspector values
// that its scripts look up and read (no scene files; art is a blank placeholder).
using System;
using StandIn;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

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

	static GameObject Put(string name, Vector3 pos, string tag = null, Transform parent = null)
	{
		GameObject g = Obj(name, parent, tag);
		g.transform.position = pos;
		return g;
	}

	/// <summary>A child at a local position: a bone, a hand hold, an effect point.</summary>
	static Transform Bone(string name, Transform parent, float x, float y, float z)
	{
		Transform t = Obj(name, parent).transform;
		t.localPosition = new Vector3(x, y, z);
		return t;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		return Add<Text>(Obj(name, parent), t => t.text = text);
	}

	/// <summary>A box, sphere or capsule collider (radius size.x; a capsule's height size.y).</summary>
	static T Shape<T>(GameObject g, Vector3 size, Vector3 center, bool trigger = false) where T : Collider
	{
		return Add<T>(g, c =>
		{
			c.isTrigger = trigger;
			if (c is BoxCollider b) { b.size = size; b.center = center; }
			if (c is SphereCollider sp) { sp.radius = size.x; sp.center = center; }
			if (c is CapsuleCollider cc) { cc.radius = size.x; cc.height = size.y; cc.center = center; }
		});
	}

	static Rigidbody Rigid(GameObject g, bool kinematic = true, bool gravity = false)
	{
		return Add<Rigidbody>(g, r => { r.isKinematic = kinematic; r.useGravity = gravity; });
	}

	/// <summary>AdmobManager's events wired to the listener's handlers of the same names (one spelt "OnRewardedVideolLoaded").</summary>
	static void WireAds(AdmobManager m, MonoBehaviour listener)
	{
		foreach (var f in typeof(AdmobManager).GetFields())
			if (f.GetValue(m) is UnityEvent e)
				e.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), listener, f.Name == "OnRewardedVideoLoaded" ? "OnRewardedVideolLoaded" : f.Name));
	}
}
