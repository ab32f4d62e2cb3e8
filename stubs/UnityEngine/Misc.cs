// Stand-in for the rest of UnityEngine's held types: particle systems (timed, nothing emitted), legacy Animation, WindZone, Gyroscope, SystemInfo, TerrainData, UnityException and the script attributes.
using System;

namespace UnityEngine
{
	// Plays on enable (playOnAwake); a non-looping system stops after duration. Alive while playing or paused.
	public class ParticleSystem : Component
	{
		public struct MainModule
		{
			ParticleSystem m_System;
			internal MainModule(ParticleSystem system) { m_System = system; }
			public bool loop { get => m_System.m_Loop; set => m_System.m_Loop = value; }
			public float duration { get => m_System.m_Duration; set => m_System.m_Duration = value; }
			public bool playOnAwake { get => m_System.m_PlayOnAwake; set => m_System.m_PlayOnAwake = value; }
		}
		enum State { Stopped, Playing, Paused }
		bool m_Loop;
		float m_Duration = 5f;
		bool m_PlayOnAwake = true;
		State m_State;
		float m_Time;
		public MainModule main => new MainModule(this);
		public bool isPlaying => m_State == State.Playing;
		public void Play() { if (m_State == State.Stopped) m_Time = 0f; m_State = State.Playing; }
		public void Pause() { if (m_State == State.Playing) m_State = State.Paused; }
		public bool IsAlive(bool withChildren = true)
		{
			if (!withChildren) return m_State != State.Stopped;
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				if (ps.m_State != State.Stopped) return true;
			return false;
		}
		void OnEnable() { m_State = State.Stopped; if (m_PlayOnAwake) Play(); }
		void Update()
		{
			if (m_State != State.Playing || (m_Time += Time.deltaTime) < m_Duration) return;
			if (m_Loop) m_Time -= m_Duration; else m_State = State.Stopped;
		}
	}

	// Legacy animation: holds the name of the clip last played (clips are blank, so it stays "playing").
	public class Animation : Behaviour
	{
		string m_Clip;
		public bool IsPlaying(string name) => m_Clip == name;
		public void Play(string animation) { m_Clip = animation; }
		public void CrossFade(string animation) { m_Clip = animation; }
	}

	public enum WindZoneMode { Directional, Spherical }
	public class WindZone : Component
	{
		public WindZoneMode mode;
		public float radius = 20f, windMain = 1f, windTurbulence = 1f, windPulseMagnitude = 0.5f, windPulseFrequency = 0.01f;
	}

	public class Gyroscope { public bool enabled; }
	/// <summary>
	/// Returns .NET's OS version text, not the description of the system that Unity builds for this
	/// property.
	/// </summary>
	public static class SystemInfo { public static string operatingSystem => Environment.OSVersion.ToString(); }
	public class TerrainData : Object { public Vector3 size; }
	public class UnityException : Exception { public UnityException(string message) : base(message) { } }

	public abstract class PropertyAttribute : Attribute { protected PropertyAttribute() { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
	public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height) { this.height = height; } }
	public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
}
