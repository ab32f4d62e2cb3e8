// Stand-in for TextMesh Pro (TMPro): text components that hold their text, colour, size and alignment; nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public enum TextAlignmentOptions { TopLeft, Center }
	public class TMP_Text : MonoBehaviour
	{
		public string text = "";
		public Color color;
		public float fontSize;
		public TextAlignmentOptions alignment;
	}
	public class TextMeshProUGUI : TMP_Text { }
	public class TextMeshPro : TMP_Text { }
}
