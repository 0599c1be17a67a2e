// Stand-in for the Unity 4 engine: camera, screen, renderers, materials, textures and the GUI layer (nothing is drawn).
using System;

namespace UnityEngine
{
	public sealed class Screen
	{
		/// <summary>
		/// These are fixed values. Unity reports the current window or device resolution in pixels.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	// Orthographic; the view is centred on the camera's position.
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (Component c in World.components)
				{
					Camera cam = c as Camera;
					if (cam != null && !cam.destroyed && cam.enabled && cam.tag == "MainCamera" && cam.go.activeInHierarchy && !cam.go.IsAsset) return cam;
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = orthographicSize, w = h * aspect;
			var local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / w + 1f) / 2f * Screen.width, (local.y / h + 1f) / 2f * Screen.height, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
		public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
		public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(ViewportToScreenPoint(position)); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}

	public class Renderer : Component
	{
		Material mShared;
		[NonSerialized] bool mOwned;

		// As in Unity, the first use of .material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!mOwned) { mShared = mShared != null ? new Material(mShared) : new Material(); mOwned = true; }
				return mShared;
			}
			set { mShared = value; mOwned = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		/// <summary>
		/// This stores nothing. Unity sets the line's vertex at the given index.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
	}

	public enum TextureFormat { RGB24 = 3 }
	public enum TextureWrapMode { Clamp = 1 }
	public enum FilterMode { Bilinear = 1 }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
		public TextureWrapMode wrapMode;
	}

	// Holds no pixels: every image is blank.
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>
		/// This returns an empty array, whereas Unity returns the encoded PNG bytes of the texture.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	// GUI layer: the element stands at its transform's position in viewport units; pixelInset is relative to that point.
	public class GUIElement : Behaviour
	{
		public Rect pixelInset = new Rect(-64f, -32f, 128f, 64f);

		internal Vector3 ScreenPoint()
		{
			Vector3 p = transform.position;
			return new Vector3(p.x * Screen.width, p.y * Screen.height, 0f);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			if (destroyed || !go.activeInHierarchy) return false;
			Vector3 p = ScreenPoint();
			return new Rect(p.x + pixelInset.x, p.y + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
		}
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
}
