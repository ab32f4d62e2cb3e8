// Stand-in for UnityEngine's rendering types (renderers, materials, textures, camera, screen, quality, text mesh): they hold their values, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[0];
		/// <summary>
		/// Visible whenever the renderer is enabled and its object active, while Unity's isVisible
		/// is true only while some camera sees it.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Material sharedMaterial
		{
			get => materials.Length > 0 ? materials[0] : null;
			set { if (materials.Length == 0) materials = new Material[1]; materials[0] = value; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public int sortingOrder; }
	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
	}

	// HasProperty is true for a property that has been set (the host seeds e.g. "_Outline" with SetFloat).
	public class Material : Object
	{
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		public Shader shader;
		public Color color;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public void SetInt(string name, int value) { m_Floats[name] = value; }
		public bool HasProperty(string name) => m_Floats.ContainsKey(name);
	}
	public class Shader : Object { }
	public enum TextureWrapMode { Repeat, Clamp }
	public class Texture : Object
	{
		public int width, height;
		public TextureWrapMode wrapMode;
	}
	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) { m_Pixels[y * width + x] = color; }
		internal Color GetPixel(int x, int y) => m_Pixels[y * width + x];
		public void Apply() { }
	}
	public class RenderTexture : Texture { }
	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// The rect and pivot are ignored, while Unity's sprite uses them to pick its area of the
		/// texture and its origin.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}
	public static class Graphics
	{
		/// <summary>
		/// Copies nothing, while Unity renders source into dest through the material.
		/// </summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
	}
	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename) { }
	}

	[System.Flags]
	public enum DepthTextureMode { None = 0, Depth = 1 }
	// main: the first enabled camera tagged "MainCamera" on an active object; current (the camera rendering) is main.
	public class Camera : Behaviour
	{
		public DepthTextureMode depthTextureMode;
		public bool useOcclusionCulling = true;
		public float[] layerCullDistances = new float[32];
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera current => main;
		/// <summary>
		/// The ray starts at the camera and points along its forward axis whatever screen position
		/// is given, while Unity casts it through that point of the screen.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = transform.position, direction = transform.forward };
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum ShadowResolution { Low, Medium, High }
	public enum BlendWeights { TwoBones = 2, FourBones = 4 }
	public enum ColorSpace { Gamma, Linear }
	public static class QualitySettings
	{
		public static float lodBias = 1f;
		public static ShadowResolution shadowResolution = ShadowResolution.Medium;
		public static BlendWeights blendWeights = BlendWeights.TwoBones;
		public static int vSyncCount = 1;
		public static ColorSpace activeColorSpace = ColorSpace.Gamma;
	}

	public class Font : Object { public Material material; }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	// As in the engine, a text mesh draws through a MeshRenderer on its object: Awake adds one if missing.
	public class TextMesh : Component
	{
		public string text = "";
		public Color color;
		public Font font;
		public TextAnchor anchor;
		public int fontSize;
		void Awake() { if (GetComponent<MeshRenderer>() == null) gameObject.AddComponent<MeshRenderer>(); }
	}
}
