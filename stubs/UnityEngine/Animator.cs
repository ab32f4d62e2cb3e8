// Stand-in for UnityEngine's Animator: parameters and the current state, no clips; a table the host fills stands in for the controller.
//
// Stand-in members (the controller's part, filled by the host when it builds a scene or prefab):
//   AddState(key, state)                   when key fires, state becomes the current state (IsName sees it).
//   AddEvent(key, delay, method, arg=null) when key fires, after delay seconds of animator time (Time.deltaTime * speed)
//                                          the Animator calls gameObject.SendMessage(method[, arg]) (no receiver needed).
// A key is a trigger name (fired by SetTrigger), a state name without "Base Layer." (fired by Play), or "Param=true", "Param=false",
// "Param=3" (fired when SetBool/SetInteger changes the parameter to that value). A key may add conditions that
// must hold when it fires: "AisatsuTrigger&ActionNo=2", "CrouchTrigger&state=crouch" (state = the current state).
// Play and AddState accept state names with or without the "Base Layer." prefix. The host calls Play(entry state)
// to set the state an animator starts in. Events already scheduled are not cancelled by a later state change.
// As in Unity, triggers and parameter changes are taken at the animator's next update, so a key's conditions read
// the values the script set after the trigger ("AisatsuTrigger&AisatsuNo=3" after SetTrigger, then SetInteger).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string m_Name;

		internal AnimatorStateInfo(string name) { m_Name = name; }

		public bool IsName(string name) { return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name); }
	}

	public class Animator : Behaviour
	{
		[Serializable]
		class AnimEvent
		{
			public string key, method;
			public float delay;
			public object arg;
		}

		public float speed = 1f;

		string m_State;
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, string> m_States = new Dictionary<string, string>();
		List<AnimEvent> m_Events = new List<AnimEvent>();
		List<AnimEvent> m_Pending = new List<AnimEvent>();
		List<string> m_Fired = new List<string>();

		public void AddState(string key, string state) { m_States[key] = Bare(state); }

		public void AddEvent(string key, float delay, string method, object arg = null)
		{
			m_Events.Add(new AnimEvent { key = key, delay = delay, method = method, arg = arg });
		}

		public bool GetBool(string name) { m_Bools.TryGetValue(name, out bool v); return v; }
		public void SetBool(string name, bool value)
		{
			bool old = GetBool(name);
			m_Bools[name] = value;
			if (old != value) m_Fired.Add(name + "=" + (value ? "true" : "false"));
		}

		internal int GetInteger(string name) { m_Ints.TryGetValue(name, out int v); return v; }
		public void SetInteger(string name, int value)
		{
			int old = GetInteger(name);
			m_Ints[name] = value;
			if (old != value) m_Fired.Add(name + "=" + value);
		}

		public void SetFloat(string name, float value) { m_Floats[name] = value; }

		public void SetTrigger(string name) { m_Fired.Add(name); }

		public void Play(string stateName)
		{
			m_State = Bare(stateName);
			Fire(m_State);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_State); }

		// Head look is posing only; nothing here to hold it for.
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }
		public void SetLookAtPosition(Vector3 lookAtPosition) { }

		static string Bare(string state) { return state.StartsWith("Base Layer.") ? state.Substring("Base Layer.".Length) : state; }

		// Every table key that matches is found first (its conditions read before any state changes), then applied.
		void Fire(string name)
		{
			var hits = new List<string>();
			foreach (string key in m_States.Keys) if (Matches(key, name)) hits.Add(key);
			foreach (AnimEvent e in m_Events) if (!hits.Contains(e.key) && Matches(e.key, name)) hits.Add(e.key);
			foreach (string key in hits)
			{
				if (m_States.TryGetValue(key, out string state)) m_State = state;
				foreach (AnimEvent e in m_Events)
					if (e.key == key) m_Pending.Add(new AnimEvent { key = key, delay = e.delay, method = e.method, arg = e.arg });
			}
		}

		bool Matches(string key, string name)
		{
			string[] parts = key.Split('&');
			if (parts[0] != name) return false;
			for (int i = 1; i < parts.Length; i++)
			{
				string[] cond = parts[i].Split('=');
				string value = cond[0] == "state" ? m_State
					: m_Ints.TryGetValue(cond[0], out int n) ? n.ToString()
					: m_Bools.TryGetValue(cond[0], out bool b) ? (b ? "true" : "false") : null;
				// A parameter never set reads as false / 0.
				if (value != cond[1] && !(value == null && (cond[1] == "false" || cond[1] == "0"))) return false;
			}
			return true;
		}

		void Update()
		{
			string[] fired = m_Fired.ToArray();
			m_Fired.Clear();
			foreach (string name in fired) Fire(name);
			if (m_Pending.Count == 0) return;
			float dt = Time.deltaTime * speed;
			foreach (AnimEvent e in m_Pending.ToArray())
			{
				// An event may switch this animator or its object off; the rest then wait.
				if (!isActiveAndEnabled) return;
				e.delay -= dt;
				if (e.delay > 0f) continue;
				m_Pending.Remove(e);
				gameObject.SendMessage(e.method, e.arg, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
