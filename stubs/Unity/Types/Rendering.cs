// Stand-in for Unity's rendering data holders (Mesh, MeshFilter, Renderer, MeshRenderer, Material, Shader, Texture,
// Texture2D, GUI); nothing is drawn: they keep the values the game sets and read back.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine
{
	public enum TextureFormat { RGBA32 = 4 }

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		Color[] m_Colors = new Color[0];
		int[] m_Triangles = new int[0];

		public Mesh() { name = ""; }

		public Bounds bounds { get; set; }

		// Like Unity, arrays are copied in and out.
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); } }
		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			// Unlike Unity, where assigning triangles also recalculates the bounds, bounds here
			// change only through RecalculateBounds, Clear or the bounds setter.
			set
			{
				int[] t = value ?? new int[0];
				if (t.Length % 3 != 0)
				{
					Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
					return;
				}
				foreach (int i in t)
				{
					if (i < 0 || i >= m_Vertices.Length)
					{
						Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
						return;
					}
				}
				m_Triangles = (int[])t.Clone();
			}
		}

		public void Clear() { Clear(true); }
		/// <summary>
		/// keepVertexLayout is ignored and everything is emptied; in Unity, passing true keeps the
		/// vertex attribute layout.
		/// </summary>
		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0];
			m_UV = new Vector2[0];
			m_Colors = new Color[0];
			m_Triangles = new int[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Vector3 min = m_Vertices[0], max = m_Vertices[0];
			foreach (Vector3 v in m_Vertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			bounds = b;
		}

	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		/// <summary>
		/// Unlike Unity, where the first read of mesh gives the filter its own copy of the shared
		/// mesh, mesh here is the shared mesh itself, so editing it changes the mesh for every
		/// filter that shares it.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		Material m_Material;
		bool m_Instanced;

		public bool enabled { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; m_Instanced = false; } }

		/// <summary>Like Unity, reading gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get
			{
				if (m_Material != null && !m_Instanced)
				{
					m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
					m_Instanced = true;
				}
				return m_Material;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		Shader() { }

		/// <summary>Every name finds a shader (there is no renderer to lack one); the same name gives the same Shader.</summary>
		public static Shader Find(string name)
		{
			if (name == null)
				return null;
			lock (s_Shaders)
			{
				Shader s;
				if (!s_Shaders.TryGetValue(name, out s) || s == null)
					s_Shaders[name] = s = new Shader { name = name };
				return s;
			}
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, Texture> kv in source.m_Textures)
				m_Textures[kv.Key] = kv.Value;
			foreach (KeyValuePair<string, Color> kv in source.m_Colors)
				m_Colors[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; return m_Textures.TryGetValue(name, out t) ? t : null; }
	}

	public class Texture : Object
	{
		protected int m_Width, m_Height;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// mipChain is ignored; in Unity it decides whether the texture gets mipmaps.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			m_Width = width;
			m_Height = height;
			format = textureFormat;
			name = "";
		}

		public TextureFormat format { get; private set; }
		public bool isReadable { get; private set; } = true;

		/// <summary>Takes the size from PNG or JPEG data; like Unity, other data fails and leaves an 8x8 placeholder.</summary>
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			int w, h;
			bool ok = ReadPngSize(data, out w, out h) || ReadJpegSize(data, out w, out h);
			if (!ok)
				w = h = 8;
			// Only the size changes; format keeps its constructed value, whereas Unity switches it
			// to RGB24 for JPEG and ARGB32 for PNG data.
			m_Width = w;
			m_Height = h;
			isReadable = !markNonReadable;
			return ok;
		}

		static int BigEndian(byte[] d, int at, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++)
				v = (v << 8) | d[at + i];
			return v;
		}

		static bool ReadPngSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (d == null || d.Length < 24)
				return false;
			for (int i = 0; i < sig.Length; i++)
				if (d[i] != sig[i])
					return false;
			if (d[12] != 'I' || d[13] != 'H' || d[14] != 'D' || d[15] != 'R')
				return false;
			w = BigEndian(d, 16, 4);
			h = BigEndian(d, 20, 4);
			return w > 0 && h > 0;
		}

		static bool ReadJpegSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8)
				return false;
			int p = 2;
			while (p + 4 <= d.Length)
			{
				if (d[p] != 0xFF)
					return false;
				byte marker = d[p + 1];
				if (marker == 0xFF)
				{
					p++;
					continue;
				}
				if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
				{
					p += 2;
					continue;
				}
				int len = BigEndian(d, p + 2, 2);
				// SOF0..SOF15 except DHT (C4), JPG (C8) and DAC (CC) carry the frame size.
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					if (p + 9 > d.Length)
						return false;
					h = BigEndian(d, p + 5, 2);
					w = BigEndian(d, p + 7, 2);
					return w > 0 && h > 0;
				}
				if (marker == 0xD9 || marker == 0xDA)
					return false;
				p += 2 + len;
			}
			return false;
		}
	}

	/// <summary>Immediate-mode GUI: nothing is drawn.</summary>
	public static class GUI
	{
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, Texture image) { }
	}
}
