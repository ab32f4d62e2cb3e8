// Stand-in for the QuickSave asset's Save/Load statics: typed values and arrays kept as text in PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

/// Encoding: bools "1"/"0", numbers in invariant culture, arrays and colours (r,g,b,a) joined by commas.
public static class Save
{
	public static void SaveString(string key, string value) { Put(key, value); }

	public static void SaveInt(string key, int value) { Put(key, value.ToString(CultureInfo.InvariantCulture)); }

	public static void SaveBool(string key, bool value) { Put(key, value ? "1" : "0"); }

	public static void SaveBoolArray(string key, bool[] values) { Put(key, string.Join(",", Array.ConvertAll(values, v => v ? "1" : "0"))); }

	public static void SaveFloatArray(string key, float[] values) { Put(key, string.Join(",", Array.ConvertAll(values, F))); }

	public static void SaveColor(string key, Color c) { Put(key, F(c.r) + "," + F(c.g) + "," + F(c.b) + "," + F(c.a)); }

	static string F(float v) { return v.ToString("R", CultureInfo.InvariantCulture); }

	static void Put(string key, string text)
	{
		PlayerPrefs.SetString(key, text);
		PlayerPrefs.Save();
	}
}

/// Missing keys give "", 0, false, a clear black colour, or null for arrays.
public static class Load
{
	public static string LoadString(string key) { return PlayerPrefs.GetString(key); }

	public static int LoadInt(string key) { return PlayerPrefs.HasKey(key) ? int.Parse(LoadString(key), CultureInfo.InvariantCulture) : 0; }

	public static bool LoadBool(string key) { return LoadString(key) == "1"; }

	public static bool[] LoadBoolArray(string key)
	{
		string[] parts = Parts(key);
		return parts == null ? null : Array.ConvertAll(parts, p => p == "1");
	}

	public static float[] LoadFloatArray(string key)
	{
		string[] parts = Parts(key);
		return parts == null ? null : Array.ConvertAll(parts, F);
	}

	public static Color LoadColor(string key)
	{
		float[] v = LoadFloatArray(key);
		return v == null ? new Color(0f, 0f, 0f, 0f) : new Color(v[0], v[1], v[2], v[3]);
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static string[] Parts(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			return null;
		string text = LoadString(key);
		return text.Length == 0 ? new string[0] : text.Split(',');
	}
}
