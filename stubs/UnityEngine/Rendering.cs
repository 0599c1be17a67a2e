// Stand-in for the Unity 4 engine: camera, screen, renderers, materials, textures and the GUI layer (nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	// Orthographic; the view is centred on the camera's position.
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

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
		public Vector3 WorldToViewportPoint(Vector3 position) { return ScreenToViewportPoint(WorldToScreenPoint(position)); }
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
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
		public Material sharedMaterial { get { return mShared; } set { mShared = value; mOwned = false; } }
	}

	public class MeshRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public Vector3[] positions = new Vector3[2];

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public int width = 64, height = 64;
	}

	// Holds no pixels: every image is blank.
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public void SetPixel(int x, int y, Color color) { }
		public Color GetPixel(int x, int y) { return Color.clear; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public bool LoadImage(byte[] data) { return data != null; }

		// A real (black) PNG of the texture's size.
		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				var row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)width);
			BigEndian(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 2;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var b = new byte[12 + data.Length];
			BigEndian(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, 8 + data.Length, ~crc);
			s.Write(b, 0, b.Length);
		}
	}

	// GUI layer: the element stands at its transform's position in viewport units; pixelInset is relative to that point.
	public class GUIElement : Behaviour
	{
		public Rect pixelInset = new Rect(-64f, -32f, 128f, 64f);
		public Color color = new Color(0.5f, 0.5f, 0.5f, 1f);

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
		public bool HitTest(Vector3 screenPosition, Camera camera) { return HitTest(screenPosition); }
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Material material = new Material();
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}
}
