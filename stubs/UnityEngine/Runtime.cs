// Stand-in for Unity's player loop and core statics (Time, Debug, Application, SceneManager, Input, PlayerPrefs, Resources):
// StandIn.Runtime is what the host drives; it keeps Unity's lifecycle order, deferred Destroy, Invoke, coroutines and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Runtime
	{
		/// <summary>
		/// Every frame is this fixed step, so outside FixedUpdate Time.deltaTime is always 1/60 s
		/// times timeScale here, while in Unity it is the measured length of the last frame.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		public static TextWriter Output = Console.Out;
		public static bool QuitRequested;

		static readonly List<GameObject> all = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingScene;
		static bool building;
		static float fixedAccum;

		class Invocation { public MonoBehaviour target; public string name; public float due; }

		public static string ActiveScene { get; private set; } = "";

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>A GameObject kept out of the scene, as a prefab asset is: no lifecycle, not found; Instantiate copies it.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.m_IsPrefab = true;
			return go;
		}

		/// <summary>Clears every object and timer, as a fresh start of the player does; statics still holding an old object see it destroyed.</summary>
		public static void Reset()
		{
			foreach (GameObject go in all)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			all.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear();
			pendingScene = null; QuitRequested = false; ActiveScene = ""; fixedAccum = 0;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reload();
		}

		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject go in LiveObjects().Where(g => g.m_Transform.m_Parent == null && !g.m_DontDestroy).ToList())
				DestroyNow(go);
			all.RemoveAll(g => g.m_Destroyed || (g.transform.root.gameObject.m_IsPrefab && !g.transform.root.gameObject.m_DontDestroy));
			ActiveScene = name;
			Output.WriteLine("scene: " + name);
			building = true;
			try { if (scenes.TryGetValue(name, out Action build)) build(); }
			finally { building = false; }
			foreach (GameObject go in LiveObjects().ToList()) AwakeObject(go);
		}

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>One frame of 1/60 s: Start, FixedUpdate and physics, Update, Invoke and coroutines, LateUpdate, rendering, end of frame.</summary>
		public static void Frame()
		{
			Time.BeginFrame(FrameTime);
			RunStarts();
			fixedAccum += Time.deltaTime;
			while (fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Broadcast("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Broadcast("LateUpdate");
			// OnWillRenderObject runs once a frame for each live component whose object has an
			// enabled Renderer, with no camera or visibility check, while Unity calls it once for
			// each camera that sees the object.
			foreach (Component c in Snapshot("OnWillRenderObject"))
				if (IsLive(c) && c.gameObject.activeInHierarchy && c.GetComponent<Renderer>() is Renderer r && r.enabled) Call(c, "OnWillRenderObject");
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			// Plain and timed Destroy calls take effect only here, after LateUpdate and
			// OnWillRenderObject, while Unity documents destruction as coming after the current
			// Update loop but before rendering.
			for (int i = 0; i < destroys.Count; i++)
			{
				if (destroys[i].due > Time.time + 1e-6f) continue;
				Object o = destroys[i].obj;
				destroys.RemoveAt(i--);
				if (o) DestroyNow(o);
			}
			all.RemoveAll(g => g.m_Destroyed);
			Input.EndFrame();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		// ---- objects ----
		internal static void Register(GameObject go) { all.Add(go); }
		static bool IsLiveObject(GameObject go) { return !go.m_Destroyed && !go.transform.root.gameObject.m_IsPrefab; }
		internal static bool IsLive(Component c) { return !c.m_Destroyed && IsLiveObject(c.gameObject); }
		internal static IEnumerable<GameObject> LiveObjects()
		{
			for (int i = 0; i < all.Count; i++) if (IsLiveObject(all[i])) yield return all[i];
		}

		internal static void Added(Component c)
		{
			if (!building && IsLive(c) && c.gameObject.activeInHierarchy) Wake(c);
		}

		static void AwakeObject(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToList()) if (!c.m_Awoken) Wake(c);
		}

		static void Wake(Component c)
		{
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				Call(c, "Awake");
			}
			if (!c.m_Destroyed && (!(c is Behaviour b) || b.m_Enabled) && !c.m_EnabledCalled && c.gameObject.activeInHierarchy)
			{
				c.m_EnabledCalled = true;
				Call(c, "OnEnable");
			}
		}

		internal static List<(GameObject, bool)> ActiveStates(GameObject root)
		{
			var list = new List<(GameObject, bool)>();
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) list.Add((t.gameObject, t.gameObject.activeInHierarchy));
			return list;
		}

		internal static void ApplyActivation(List<(GameObject go, bool was)> states)
		{
			if (building) return;
			foreach (var (go, was) in states)
			{
				bool now = go.activeInHierarchy;
				if (now == was || !IsLiveObject(go)) continue;
				foreach (Component c in go.m_Components.ToList())
				{
					if (now) Wake(c);
					else if (c.m_EnabledCalled)
					{
						c.m_EnabledCalled = false;
						Call(c, "OnDisable");
					}
				}
				if (!now) coroutines.RemoveAll(co => co.m_Owner.gameObject == go);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building || !IsLive(b) || !b.m_Awoken || !b.gameObject.activeInHierarchy) return;
			if (b.m_Enabled && !b.m_EnabledCalled) { b.m_EnabledCalled = true; Call(b, "OnEnable"); }
			else if (!b.m_Enabled && b.m_EnabledCalled) { b.m_EnabledCalled = false; Call(b, "OnDisable"); }
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add((obj, Time.time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToList()) DestroyComponent(c);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				go.m_Destroyed = true;
			}
			else if (obj is Transform) { }
			else if (obj is Component comp)
			{
				DestroyComponent(comp);
				comp.gameObject.m_Components.Remove(comp);
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_EnabledCalled) { c.m_EnabledCalled = false; Call(c, "OnDisable"); }
			if (c.m_Awoken && IsLiveObject(c.gameObject)) Call(c, "OnDestroy");
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb)
			{
				invokes.RemoveAll(i => i.target == mb);
				coroutines.RemoveAll(co => co.m_Owner == mb);
			}
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, (Vector3 pos, Quaternion rot)? pose)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original as GameObject ?? ((Component)original).gameObject;
				var map = new Dictionary<Object, Object>();
				GameObject copy = CopyHierarchy(src, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component oc && !(oc is Transform)) CopyFields(oc, (Component)pair.Value, oc.GetType(), typeof(Component), map);
					else if (pair.Key is RectTransform ort) CopyFields(ort, (Component)pair.Value, typeof(RectTransform), typeof(Transform), map);
				Transform t = copy.transform;
				t.m_LocalPosition = pose == null ? src.transform.position : pose.Value.pos;
				t.m_LocalRotation = pose == null ? src.transform.rotation : pose.Value.rot;
				t.m_LocalScale = src.transform.lossyScale;
				if (!building) foreach (Transform ct in copy.GetComponentsInChildren<Transform>()) AwakeObject(ct.gameObject);
				return original is GameObject ? copy : map[original];
			}
			var so = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			CopyFields(original, so, original.GetType(), typeof(Object), new Dictionary<Object, Object>());
			so.name = original.name + "(Clone)";
			return so;
		}

		static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.m_IsPrefab || map.Count == 0 ? src.name + (map.Count == 0 ? "(Clone)" : "") : src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = go;
			foreach (Component c in src.m_Components)
			{
				Component n;
				if (c is Transform)
				{
					n = c is RectTransform ? go.AddComponent(typeof(RectTransform)) : go.transform;
					var nt = (Transform)n;
					nt.m_LocalPosition = ((Transform)c).m_LocalPosition;
					nt.m_LocalRotation = ((Transform)c).m_LocalRotation;
					nt.m_LocalScale = ((Transform)c).m_LocalScale;
				}
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.m_GameObject = go;
					go.m_Components.Add(n);
				}
				map[c] = n;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject cc = CopyHierarchy(child.gameObject, map);
				cc.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(object from, object to, Type type, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != stop && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					// A component's private field holding a plain (not serializable) object is not copied, as in Unity: the
					// copy keeps what its own field initializer made, so instances do not share it.
					if (stop == typeof(Component) && !f.IsPublic && v != null && !(v is Object || v is string || v is Delegate || v is ICollection)
						&& !v.GetType().IsValueType && !v.GetType().IsSerializable) continue;
					f.SetValue(to, CloneValue(v, map, 0));
				}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || depth > 10) return v;
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CloneValue(e, map, depth + 1));
				return nl;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)v) nd[e.Key] = CloneValue(e.Value, map, depth + 1);
				return nd;
			}
			if (t.IsValueType || !t.IsSerializable) return v;
			object copy = RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, copy, t, typeof(object), map);
			return copy;
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[(type, name)] = m;
			return m;
		}

		internal static void Call(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m != null) Invoke(c, m, null);
		}

		static void Invoke(Component c, MethodInfo m, object arg)
		{
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		public static void LogException(Exception e)
		{
			var frame = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Output.WriteLine(e.GetType().Name + ": " + e.Message + (frame == null ? "" : " (" + frame + ")"));
		}

		internal static void Send(GameObject go, string name, object arg, SendMessageOptions options)
		{
			bool found = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.m_Components.ToList())
				{
					MethodInfo m = FindMethod(c.GetType(), name);
					if (m == null || c.m_Destroyed) continue;
					if (arg != null && m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) continue;
					found = true;
					Invoke(c, m, arg);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Output.WriteLine("SendMessage " + name + " has no receiver!");
		}

		static List<Component> Snapshot(string name)
		{
			var list = new List<Component>();
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.m_Components)
					if (FindMethod(c.GetType(), name) != null) list.Add(c);
			return list;
		}

		static bool Runs(Component c)
		{
			return IsLive(c) && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.m_Enabled);
		}

		static void Broadcast(string name)
		{
			foreach (Component c in Snapshot(name))
				if (Runs(c) && c.m_Started) Call(c, name);
		}

		static void RunStarts()
		{
			foreach (GameObject go in LiveObjects().ToList())
				foreach (Component c in go.m_Components.ToList())
					if (c.m_Awoken && !c.m_Started && Runs(c))
					{
						c.m_Started = true;
						Call(c, "Start");
					}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			invokes.Add(new Invocation { target = mb, name = name, due = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			invokes.RemoveAll(i => i.target == mb && i.name == name);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(x => x.due <= Time.time + 1e-6f).OrderBy(x => x.due).ToList())
			{
				if (!invokes.Remove(i)) continue;
				if (!i.target || !i.target.gameObject.activeInHierarchy) continue;
				MethodInfo m = FindMethod(i.target.GetType(), i.name);
				if (m == null) Output.WriteLine("Trying to Invoke method: " + i.target.GetType().Name + "." + i.name + " couldn't be called.");
				else Invoke(i.target, m, null);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { m_Owner = owner, m_Routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (!coroutines.Contains(co) || co.m_WaitUntil > Time.time + 1e-6f) continue;
				Step(co);
			}
		}

		// Runs the routine to its next yield; a WaitForSeconds holds it that long.
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception ex) { LogException(ex); more = false; }
			if (!more) { coroutines.Remove(co); return; }
			// Only WaitForSeconds delays a routine here: yield null, a nested coroutine or any
			// other value lets the next RunCoroutines pass resume it, while Unity waits for a
			// nested coroutine to finish and for the end of the frame on WaitForEndOfFrame.
			co.m_WaitUntil = co.m_Routine.Current is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
		}
	}
}

namespace UnityEngine
{
	public static class Time
	{
		static float m_DeltaTime;
		internal static bool inFixed;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : m_DeltaTime; } }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		internal static int frameCount { get; private set; }
		internal static void BeginFrame(float step)
		{
			m_DeltaTime = step * timeScale;
			time += m_DeltaTime;
			unscaledTime += step;
			frameCount++;
		}
		internal static void Reset() { timeScale = 1f; fixedDeltaTime = 0.02f; time = unscaledTime = m_DeltaTime = 0; frameCount = 0; }
	}

	public static class Debug
	{
		public static void Log(object message) { StandIn.Runtime.Output.WriteLine(message); }
		/// <summary>
		/// Draws nothing, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		/// <summary>The setting that points the save folder elsewhere (tests use a temporary one).</summary>
		public const string DataPathVariable = "PERSISTENT_DATA_PATH";
		/// <summary>
		/// Always reports WindowsPlayer, whatever the machine, while Unity reports the platform the
		/// player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static string persistentDataPath
		{
			get
			{
				// The folder comes from this environment variable or else a fixed folder under
				// local application data, and each read creates it, while Unity derives the path
				// from the company and product names.
				string p = Environment.GetEnvironmentVariable(DataPathVariable);
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "school-game");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static int targetFrameRate = -1;
		/// <summary>
		/// Only raises QuitRequested for the host to read, while Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { StandIn.Runtime.QuitRequested = true; }
		/// <summary>
		/// The URL is written to Output instead of being opened in the system browser, as Unity
		/// would.
		/// </summary>
		public static void OpenURL(string url) { StandIn.Runtime.Output.WriteLine("OpenURL: " + url); }
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Gyroscope gyro { get; } = new Gyroscope();
		public static int touchCount { get; set; }

		/// <summary>Stand-in: the host holds or lets go a pad button (or a key, by its KeyCode name).</summary>
		public static void SetButton(string name, bool pressed)
		{
			if (pressed && held.Add(name)) down.Add(name);
			if (!pressed && held.Remove(name)) up.Add(name);
		}
		public static void SetAxis(string name, float value) { axes[name] = value; }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); touchCount = 0; }

		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetButtonUp(string name) { return up.Contains(name); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		/// <summary>
		/// Always empty, while Unity lists the connected controllers.
		/// </summary>
		public static string[] GetJoystickNames() { return new string[0]; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> store;
		/// <summary>
		/// Values are kept as strings in a JSON file in the data folder, read on first use and
		/// again after Reload, while Unity on Windows keeps them in the registry.
		/// </summary>
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Store
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return store;
			}
		}
		internal static void Reload() { store = null; }
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Store)); }
		internal static bool HasKey(string key) { return Store.ContainsKey(key); }
		internal static void SetString(string key, string value) { Store[key] = value; }
		internal static string GetString(string key) { return Store.TryGetValue(key, out string v) ? v : ""; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/PATH.json beside the program: "m_Script" names the asset's class, the other keys its fields.</summary>
		public static Object Load(string path)
		{
			// Only JSON files beside the program can be loaded, and every asset made from them is
			// a ScriptableObject, while Unity loads any asset type built into the player's
			// Resources folders.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
			string script = doc.RootElement.GetProperty("m_Script").GetString();
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
			var asset = ScriptableObject.CreateInstance(type);
			var options = new JsonSerializerOptions { IncludeFields = true };
			foreach (JsonProperty p in doc.RootElement.EnumerateObject())
			{
				FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) f.SetValue(asset, p.Value.Deserialize(f.FieldType, options));
			}
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>
		/// The scene carries only its name, while Unity's Scene also gives its build index, path
		/// and root objects.
		/// </summary>
		public static Scene GetActiveScene() { return new Scene { name = StandIn.Runtime.ActiveScene }; }
		public static void LoadScene(string sceneName) { StandIn.Runtime.RequestScene(sceneName); }
	}
}
