// Stand-in for UnityEngine.UI (Text, Image, Button, Toggle, Slider, InputField, layout components): they hold their values; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text = ""; }
	public class Image : MonoBehaviour { public Sprite sprite; }
	public class Button : MonoBehaviour
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
	// As in the engine, setting isOn to a new value calls onValueChanged (where the host wires the scene's handler).
	public class Toggle : MonoBehaviour
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool m_IsOn;
		public bool isOn
		{
			get => m_IsOn;
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}
	}
	// As with Toggle, setting value to a new number calls onValueChanged (where the host wires the scene's handler).
	public class Slider : MonoBehaviour
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float m_Value;
		public float value
		{
			get => m_Value;
			set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); }
		}
	}
	public class InputField : MonoBehaviour
	{
		public string text = "";
		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
		public void ActivateInputField() { }
	}
	public class VerticalLayoutGroup : MonoBehaviour { public float spacing; }
	public class LayoutElement : MonoBehaviour { public float preferredHeight; }
}
