// The host's command runner: what the user does to the running game (DESIGN.md lists the commands).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// The scene builders are registered before LoadScene, which receives only a scene name to look
	/// up.
	/// </summary>
	public static void Start(string scene)
	{
		Runtime.Reset();
		Scenes.Register();
		Runtime.LoadScene(scene);
	}

	/// <summary>Runs one command; false when the program should end.</summary>
	public static bool Run(string line)
	{
		// Splits into at most three words, keeping everything after the second word in w[2]. For
		// example, "axis Horizontal 0.5" gives the words "axis", "Horizontal" and "0.5".
		string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1] : null, rest = w.Length > 2 ? w[2] : null;
		switch (w[0])
		{
			case "quit": return false;
			case "wait":
				// Seconds are rounded to whole frames. If FrameTime were 0.02, "wait 0.5" would
				// run 25 frames. The loop stops early once the game asks to quit.
				int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Runtime.FrameTime);
				for (int i = 0; i < frames && !Runtime.QuitRequested; i++) Runtime.Frame();
				break;
			case "press": Input.SetButton(arg, true); break;
			case "release": Input.SetButton(arg, false); break;
			case "axis": Input.SetAxis(arg, float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "slide": With(arg, go => go.GetComponent<Slider>().value = float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "screen": Screen(); break;
			// tap and where rejoin both words after the command, so a name containing a space
			// still reaches Find.
			case "tap": With(Rest(arg, rest), go => go.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver)); break;
			case "where":
				With(Rest(arg, rest), go => Runtime.Output.WriteLine(Rest(arg, rest) + ": position " + go.transform.position + " rotation " + go.transform.eulerAngles + " active " + go.activeInHierarchy));
				break;
			case "click": With(arg, go => Click(go, rest)); break;
			case "toggle": With(arg, go => go.GetComponent<Toggle>().isOn = rest == "on"); break;
			case "type": With(arg, go => Type(go.GetComponent<InputField>(), rest ?? "")); break;
			default: Runtime.Output.WriteLine("unknown command: " + w[0]); break;
		}
		return !Runtime.QuitRequested;
	}

	static string Rest(string arg, string rest) { return rest == null ? arg : arg + " " + rest; }

	/// <summary>
	/// The object of that name, or a spawned person or body by the game's own number ("Student7", "Sensei101",
	/// "Police126", "Body99"), as people keep the names of their prefabs.
	/// </summary>
	public static GameObject Find(string name)
	{
		// An object with exactly this name wins. The number lookup runs only when no such object
		// exists and the name is one of the four prefixes followed by digits.
		GameObject go = GameObject.Find(name);
		Match m = Regex.Match(name, @"^(Student|Sensei|Police|Body)(\d+)$");
		if (go != null || !m.Success) return go;
		int n = int.Parse(m.Groups[2].Value);
		Component c = m.Groups[1].Value switch
		{
			"Student" => UnityEngine.Object.FindObjectsOfType<GirlAI>().FirstOrDefault(g => g.GetIndex() == n),
			"Sensei" => UnityEngine.Object.FindObjectsOfType<SenseiAI>().FirstOrDefault(g => g.GetIndex() == n),
			"Police" => UnityEngine.Object.FindObjectsOfType<KeisatsuAI>().FirstOrDefault(g => g.GetShitaiNo() == n),
			_ => UnityEngine.Object.FindObjectsOfType<DollObj>().FirstOrDefault(g => g.GetNo() == n),
		};
		// Unity's bool conversion treats a missing or destroyed component as false. FirstOrDefault
		// gives null when no number matches.
		return c ? c.gameObject : null;
	}

	/// <summary>
	/// An unknown name is reported and the action skipped. Exceptions are logged, with reflection's
	/// TargetInvocationException unwrapped so the handler's own error shows.
	/// </summary>
	static void With(string name, Action<GameObject> act)
	{
		GameObject go = Find(name);
		if (go == null) { Runtime.Output.WriteLine("no object " + name); return; }
		try { act(go); }
		catch (Exception e) { Runtime.LogException(e is TargetInvocationException t ? t.InnerException : e); }
	}

	/// <summary>
	/// With a method named, the first MonoBehaviour with a public method of that name and a
	/// matching parameter count is called. For example, "click Panel SetLevel 3" calls a
	/// one-parameter SetLevel with Arg("3", its type).
	/// </summary>
	static void Click(GameObject go, string call)
	{
		// No method named: the object's Button is pressed, running every handler the scene wired to it.
		if (call == null && go.GetComponent<Button>() is Button button) { button.onClick.Invoke(); return; }
		string[] p = (call ?? "").Split(' ', 2);
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethods().FirstOrDefault(x => x.Name == p[0] && x.GetParameters().Length == (p.Length > 1 ? 1 : 0));
			if (m == null) continue;
			m.Invoke(mb, p.Length > 1 ? new[] { Arg(p[1], m.GetParameters()[0].ParameterType) } : null);
			return;
		}
		Runtime.Output.WriteLine("no handler " + p[0] + " on " + go.name);
	}

	/// <summary>
	/// bool is true only for the text "true". A GameObject is found by exact name and is null if
	/// absent. Other types use invariant-culture conversion, so "3" becomes int 3, and a failed
	/// conversion throws into With.
	/// </summary>
	static object Arg(string text, System.Type type)
	{
		if (type == typeof(string)) return text;
		if (type == typeof(bool)) return text == "true";
		if (type == typeof(GameObject)) return GameObject.Find(text);
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// onEndEdit is invoked after setting the text so the scene's listeners run, such as the save
	/// screen's name handlers.
	/// </summary>
	static void Type(InputField field, string text)
	{
		field.text = text;
		field.onEndEdit.Invoke(text);
	}

	static void Screen()
	{
		Runtime.Output.WriteLine("scene: " + Runtime.ActiveScene);
		Runtime.Output.WriteLine("window: " + UnityEngine.Screen.width + "x" + UnityEngine.Screen.height + ", " + Application.targetFrameRate + " fps");
		// The first matching type decides what each component prints. A TextMesh counts only when
		// its Renderer is enabled. An Image shows its texture's corner pixel, or its sprite name
		// when it has no texture. Null or empty results are skipped.
		foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
		{
			string text = c is Text t && t.enabled ? t.text : c is TextMesh m && m.GetComponent<Renderer>() is Renderer r && r.enabled ? m.text : c is TMP_Text p && p.enabled ? p.text
				: c is InputField f && f.enabled ? f.text : c is Toggle g && g.enabled ? (g.isOn ? "on" : "off")
				: c is Image i && i.enabled && i.sprite != null ? "[" + (i.sprite.texture != null ? i.sprite.texture.GetPixel(0, 0).ToString() : i.sprite.name) + "]" : null;
			if (!string.IsNullOrEmpty(text)) Runtime.Output.WriteLine(c.name + ": " + text);
		}
	}
}
