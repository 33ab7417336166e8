// Stand-in for the Unity engine (not Unity's code): drawing data only. Nothing is drawn; sprites,
// textures and materials keep their values, and the camera maps screen and world points.
using System;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		readonly Color[] _pixels;
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			_pixels = new Color[width * height];
		}
		public Color GetPixel(int x, int y) { return _pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) { _pixels[y * width + x] = c; } }
		public Color[] GetPixels(int x, int y, int w, int h)
		{
			var r = new Color[w * h];
			for (int j = 0; j < h; j++) { for (int i = 0; i < w; i++) { r[j * w + i] = GetPixel(x + i, y + j); } }
			return r;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length)); }
		public void SetPixels(int x, int y, int w, int h, Color[] colors)
		{
			for (int j = 0; j < h; j++) { for (int i = 0; i < w; i++) { SetPixel(x + i, y + j, colors[j * w + i]); } }
		}
		public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Vector2 pivot { get; private set; }
		public Texture2D texture { get; private set; }
		/// <summary>
		/// Centred on zero whatever the pivot in this stub; in Unity the pivot shifts the bounds'
		/// centre.
		/// </summary>
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "sprite" };
		}
	}

	public class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, Vector2> _offsets = new System.Collections.Generic.Dictionary<string, Vector2>();
		public Texture2D mainTexture;
		public Color color = Color.white;
		public void SetTextureOffset(string name, Vector2 offset) { _offsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) { Vector2 v; return _offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material sharedMaterial = new Material();
		/// <summary>
		/// Gives the shared material itself; in Unity this getter makes and returns a copy for this
		/// renderer.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		/// <summary>
		/// True whenever enabled and active in this stub; in Unity it means some camera actually
		/// sees the renderer.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		/// <summary>The drawn size in local units: the sprite's size.</summary>
		public Vector2 size { get { return sprite == null ? Vector2.zero : (Vector2)sprite.bounds.size; } set { } }
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) { return new Bounds(transform.position, Vector3.zero); }
				var s = transform.lossyScale;
				var b = sprite.bounds.size;
				// Centred on the object's position, with rotation and pivot ignored, unlike Unity.
				return new Bounds(transform.position, new Vector3(Math.Abs(b.x * s.x), Math.Abs(b.y * s.y), 0));
			}
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	/// <summary>Editor drawing aids; nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor = Color.black;

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (var go in EngineHost.SceneObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) { continue; }
					var c = go.GetComponent<Camera>();
					if (c != null && c.enabled) { return c; }
				}
				return null;
			}
		}

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float aspect { get { var p = pixelRect; return p.width / p.height; } }

		/// <summary>Orthographic mapping through the camera's viewport rectangle.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var r = pixelRect;
			var halfH = orthographicSize;
			var halfW = orthographicSize * aspect;
			var nx = (p.x - r.center.x) / (r.width / 2);
			var ny = (p.y - r.center.y) / (r.height / 2);
			var c = transform.position;
			return new Vector3(c.x + nx * halfW, c.y + ny * halfH, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var r = pixelRect;
			var c = transform.position;
			var nx = (w.x - c.x) / (orthographicSize * aspect);
			var ny = (w.y - c.y) / orthographicSize;
			return new Vector3(r.center.x + nx * r.width / 2, r.center.y + ny * r.height / 2, w.z - c.z);
		}
	}
}
