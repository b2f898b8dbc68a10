// Stand-in for the Unity engine's asset types (UnityEngine): Texture, Texture2D, Sprite, Mesh, MeshFilter, Renderer,
// MeshRenderer, SpriteRenderer, Material, Shader, Font, TextAsset, GUISkin and their enums, written for this project
// (no renderer: nothing is drawn). Textures keep real pixels (row 0 is the bottom row, as in Unity) and load and
// save PNG and JPEG through StbImageSharp and StbImageWriteSharp; meshes keep their vertex data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		DXT1 = 10,
		RHalf = 15,
		RGHalf = 16,
		RGBAHalf = 17,
		RFloat = 18,
		RGFloat = 19,
		RGBAFloat = 20,
		PVRTC_RGB2 = 30,
		PVRTC_RGB4 = 32,
		ETC_RGB4 = 34,
		ETC2_RGB = 45,
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
		Mirror = 2,
		MirrorOnce = 3,
	}

	public enum MeshTopology
	{
		Triangles = 0,
		Quads = 2,
		Lines = 3,
	}

	public enum FontStyle
	{
		Bold = 1,
	}

	public enum TextAnchor
	{
		UpperCenter = 1,
		MiddleCenter = 4,
	}

	public enum HorizontalWrapMode
	{
		Wrap = 0,
		Overflow = 1,
	}

	public enum VerticalWrapMode
	{
		Overflow = 1,
	}

	public class Texture : Object
	{
		protected int m_Width;
		protected int m_Height;

		public virtual int width { get { return m_Width; } }
		public virtual int height { get { return m_Height; } }

		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		TextureFormat m_Format;
		bool m_MipChain;
		// Row-major, row 0 at the bottom, as Unity's GetPixels returns them.
		Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			if (width < 0 || height < 0)
			{
				throw new ArgumentException("Texture2D dimensions must be non-negative (" + width + "x" + height + ")");
			}
			m_Width = width;
			m_Height = height;
			m_Format = textureFormat;
			m_MipChain = mipChain;
			m_Pixels = new Color[width * height];
			Color blank = Quantize(new Color(0f, 0f, 0f, 0f));
			for (int i = 0; i < m_Pixels.Length; i++)
			{
				m_Pixels[i] = blank;
			}
		}

		// 8-bit formats keep 8 bits a channel; RGB24 has no alpha (it reads as 1).
		Color Quantize(Color c)
		{
			switch (m_Format)
			{
				case TextureFormat.RHalf:
				case TextureFormat.RGHalf:
				case TextureFormat.RGBAHalf:
				case TextureFormat.RFloat:
				case TextureFormat.RGFloat:
				case TextureFormat.RGBAFloat:
					return c;
				case TextureFormat.RGB24:
				case TextureFormat.RGB565:
				case TextureFormat.DXT1:
				case TextureFormat.PVRTC_RGB2:
				case TextureFormat.PVRTC_RGB4:
				case TextureFormat.ETC_RGB4:
				case TextureFormat.ETC2_RGB:
					return new Color(To8(c.r), To8(c.g), To8(c.b), 1f);
				default:
					return new Color(To8(c.r), To8(c.g), To8(c.b), To8(c.a));
			}
		}

		static float To8(float f)
		{
			return (float)Math.Round(Mathf.Clamp01(f) * 255f) / 255f;
		}

		static byte ToByte(float f)
		{
			return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
		}

		int WrapCoord(int v, int size)
		{
			if (size <= 0)
			{
				return 0;
			}
			switch (wrapMode)
			{
				case TextureWrapMode.Repeat:
					v %= size;
					return v < 0 ? v + size : v;
				case TextureWrapMode.Mirror:
				{
					int period = size * 2;
					v %= period;
					if (v < 0)
					{
						v += period;
					}
					return v < size ? v : period - 1 - v;
				}
				case TextureWrapMode.MirrorOnce:
				{
					if (v < 0)
					{
						v = -v - 1;
					}
					return Math.Min(v, size - 1);
				}
				default:
					return Math.Max(0, Math.Min(size - 1, v));
			}
		}

		public Color GetPixel(int x, int y)
		{
			if (m_Pixels.Length == 0)
			{
				return Color.clear;
			}
			return m_Pixels[WrapCoord(y, m_Height) * m_Width + WrapCoord(x, m_Width)];
		}

		public Color[] GetPixels()
		{
			return (Color[])m_Pixels.Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
			{
				Debug.LogError("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + m_Width
					+ " or " + y + " + " + blockHeight + " > " + m_Height + ")");
				throw new ArgumentException("Texture2D.GetPixels: the requested block is outside the texture");
			}
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
			{
				Array.Copy(m_Pixels, (y + row) * m_Width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(0, 0, m_Width, m_Height, colors);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors == null)
			{
				throw new ArgumentNullException("colors");
			}
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > m_Width || y + blockHeight > m_Height)
			{
				Debug.LogError("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + m_Width
					+ " or " + y + " + " + blockHeight + " > " + m_Height + ")");
				return;
			}
			if (colors.Length < blockWidth * blockHeight)
			{
				Debug.LogError("SetPixels: size mismatch (" + colors.Length + " colours for a " + blockWidth + "x" + blockHeight + " block)");
				return;
			}
			for (int row = 0; row < blockHeight; row++)
			{
				int dst = (y + row) * m_Width + x;
				int src = row * blockWidth;
				for (int col = 0; col < blockWidth; col++)
				{
					m_Pixels[dst + col] = Quantize(colors[src + col]);
				}
			}
		}

		// Uploads to the graphics card in Unity; with no renderer the pixels are already where they are read from.
		public void Apply()
		{
		}

		// As in Unity, the texture takes the new size and its contents are not kept.
		public bool Resize(int width, int height)
		{
			return Reinitialize(width, height);
		}

		public bool Reinitialize(int width, int height)
		{
			return Reinitialize(width, height, m_Format, m_MipChain);
		}

		public bool Reinitialize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			if (width < 0 || height < 0)
			{
				return false;
			}
			m_Width = width;
			m_Height = height;
			m_Format = format;
			m_MipChain = hasMipMap;
			m_Pixels = new Color[width * height];
			Color blank = Quantize(new Color(0f, 0f, 0f, 0f));
			for (int i = 0; i < m_Pixels.Length; i++)
			{
				m_Pixels[i] = blank;
			}
			return true;
		}

		// Decodes a PNG or JPEG file into this texture, which takes the image's size.
		public bool LoadImage(byte[] data)
		{
			return LoadImage(data, false);
		}

		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			// markNonReadable is ignored here, so the pixels stay readable; in Unity, true drops
			// the CPU copy and GetPixels then fails.
			if (data == null || data.Length == 0)
			{
				return false;
			}
			StbImageSharp.ImageResult image;
			try
			{
				// StbImageSharp also decodes other formats, such as BMP, TGA and GIF, and these
				// load here as RGB24; Unity's LoadImage accepts only PNG and JPEG data.
				image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			if (image == null || image.Data == null)
			{
				return false;
			}
			bool isPng = data.Length >= 4 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
			// Unity loads a JPEG as RGB24 and a PNG as ARGB32.
			m_Format = isPng ? TextureFormat.ARGB32 : TextureFormat.RGB24;
			m_Width = image.Width;
			m_Height = image.Height;
			m_Pixels = new Color[m_Width * m_Height];
			byte[] src = image.Data;
			for (int row = 0; row < m_Height; row++)
			{
				// The file's first row is the top of the picture; Unity's row 0 is the bottom.
				int srcRow = (m_Height - 1 - row) * m_Width * 4;
				int dstRow = row * m_Width;
				for (int col = 0; col < m_Width; col++)
				{
					int s = srcRow + col * 4;
					m_Pixels[dstRow + col] = Quantize(new Color(src[s] / 255f, src[s + 1] / 255f, src[s + 2] / 255f, src[s + 3] / 255f));
				}
			}
			return true;
		}

		// The pixels as bytes, top row first, for the encoders.
		byte[] ToBytesTopDown(int components)
		{
			byte[] bytes = new byte[m_Width * m_Height * components];
			for (int row = 0; row < m_Height; row++)
			{
				int srcRow = (m_Height - 1 - row) * m_Width;
				int dstRow = row * m_Width * components;
				for (int col = 0; col < m_Width; col++)
				{
					Color c = m_Pixels[srcRow + col];
					int d = dstRow + col * components;
					bytes[d] = ToByte(c.r);
					bytes[d + 1] = ToByte(c.g);
					bytes[d + 2] = ToByte(c.b);
					if (components == 4)
					{
						bytes[d + 3] = ToByte(c.a);
					}
				}
			}
			return bytes;
		}

		public byte[] EncodeToJPG()
		{
			return EncodeToJPG(75);
		}

		public byte[] EncodeToJPG(int quality)
		{
			if (m_Width == 0 || m_Height == 0)
			{
				return new byte[0];
			}
			quality = Math.Max(1, Math.Min(100, quality));
			byte[] rgb = ToBytesTopDown(3);
			using (MemoryStream stream = new MemoryStream())
			{
				StbImageWriteSharp.ImageWriter writer = new StbImageWriteSharp.ImageWriter();
				writer.WriteJpg(rgb, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, quality);
				return stream.ToArray();
			}
		}

		public byte[] EncodeToPNG()
		{
			if (m_Width == 0 || m_Height == 0)
			{
				return new byte[0];
			}
			bool hasAlpha = m_Format != TextureFormat.RGB24;
			int components = hasAlpha ? 4 : 3;
			byte[] data = ToBytesTopDown(components);
			using (MemoryStream stream = new MemoryStream())
			{
				StbImageWriteSharp.ImageWriter writer = new StbImageWriteSharp.ImageWriter();
				writer.WritePng(data, m_Width, m_Height,
					hasAlpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue,
					stream);
				return stream.ToArray();
			}
		}
	}

	public sealed class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;
		Vector2 m_Pivot;
		float m_PixelsPerUnit;
		Vector4 m_Border;

		Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f, 0u, Vector4.zero);
		}

		// pivot is given as a fraction of the rect; the sprite keeps it in pixels, as Unity does.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, Vector4 border)
		{
			if (texture == null)
			{
				throw new ArgumentNullException("texture");
			}
			if (rect.x < 0f || rect.y < 0f || rect.xMax > texture.width || rect.yMax > texture.height)
			{
				Debug.LogError("Could not create sprite (" + rect + ") from a " + texture.width + "x" + texture.height + " texture.");
				return null;
			}
			if (pixelsPerUnit <= 0f)
			{
				Debug.LogError("Could not create sprite: pixelsPerUnit must be greater than 0.");
				return null;
			}
			// extrude is dropped here; Unity uses it to expand the sprite's generated mesh
			// outwards.
			Sprite sprite = new Sprite();
			sprite.m_Texture = texture;
			sprite.m_Rect = rect;
			sprite.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.m_PixelsPerUnit = pixelsPerUnit;
			sprite.m_Border = border;
			return sprite;
		}

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Vector2[] m_UV = new Vector2[0];
		Vector2[] m_UV2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		List<int[]> m_Indices = new List<int[]>();
		List<MeshTopology> m_Topologies = new List<MeshTopology>();
		Bounds m_Bounds;

		// The MeshFilter this mesh was copied for by MeshFilter.mesh, if any.
		internal MeshFilter instanceOwner;

		public Mesh()
		{
			name = string.Empty;
		}

		internal Mesh CloneFor(MeshFilter owner)
		{
			Mesh copy = new Mesh();
			copy.name = name + " Instance";
			copy.m_Vertices = (Vector3[])m_Vertices.Clone();
			copy.m_Normals = (Vector3[])m_Normals.Clone();
			copy.m_Tangents = (Vector4[])m_Tangents.Clone();
			copy.m_UV = (Vector2[])m_UV.Clone();
			copy.m_UV2 = (Vector2[])m_UV2.Clone();
			copy.m_Colors = (Color[])m_Colors.Clone();
			foreach (int[] indices in m_Indices)
			{
				copy.m_Indices.Add((int[])indices.Clone());
			}
			copy.m_Topologies.AddRange(m_Topologies);
			copy.m_Bounds = m_Bounds;
			copy.instanceOwner = owner;
			return copy;
		}

		public int subMeshCount
		{
			get { return m_Indices.Count; }
			set
			{
				if (value < 0)
				{
					return;
				}
				while (m_Indices.Count > value)
				{
					m_Indices.RemoveAt(m_Indices.Count - 1);
					m_Topologies.RemoveAt(m_Topologies.Count - 1);
				}
				while (m_Indices.Count < value)
				{
					m_Indices.Add(new int[0]);
					m_Topologies.Add(MeshTopology.Triangles);
				}
			}
		}

		// Unity's getters and setters copy the arrays.
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				Vector3[] v = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				int oldCount = m_Vertices.Length;
				m_Vertices = v;
				if (v.Length != oldCount)
				{
					// The other channels follow the new vertex count.
					m_Normals = ResizeChannel(m_Normals, v.Length);
					m_Tangents = ResizeChannel(m_Tangents, v.Length);
					m_UV = ResizeChannel(m_UV, v.Length);
					m_UV2 = ResizeChannel(m_UV2, v.Length);
					m_Colors = ResizeChannel(m_Colors, v.Length);
				}
				RecalculateBounds();
			}
		}

		static T[] ResizeChannel<T>(T[] channel, int count)
		{
			if (channel.Length == 0)
			{
				return channel;
			}
			T[] resized = new T[count];
			Array.Copy(channel, resized, Math.Min(count, channel.Length));
			return resized;
		}

		T[] CheckedChannel<T>(T[] value, string channelName)
		{
			if (value == null || value.Length == 0)
			{
				return new T[0];
			}
			if (value.Length != m_Vertices.Length)
			{
				Debug.LogError("Mesh." + channelName + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
				return null;
			}
			return (T[])value.Clone();
		}

		public Vector4[] tangents
		{
			get { return (Vector4[])m_Tangents.Clone(); }
			set { m_Tangents = CheckedChannel(value, "tangents") ?? m_Tangents; }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_UV.Clone(); }
			set { m_UV = CheckedChannel(value, "uv") ?? m_UV; }
		}

		public Vector2[] uv2
		{
			get { return (Vector2[])m_UV2.Clone(); }
			set { m_UV2 = CheckedChannel(value, "uv2") ?? m_UV2; }
		}

		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			SetIndices(indices, topology, submesh, true);
		}

		public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds)
		{
			if (indices == null)
			{
				throw new ArgumentNullException("indices");
			}
			if (submesh < 0)
			{
				Debug.LogError("Failed setting indices. Submesh index is out of bounds.");
				return;
			}
			int perPrimitive = topology == MeshTopology.Triangles ? 3 : topology == MeshTopology.Quads ? 4 : topology == MeshTopology.Lines ? 2 : 1;
			if (indices.Length % perPrimitive != 0)
			{
				Debug.LogError("Failed setting indices. The number of indices must be a multiple of " + perPrimitive + ".");
				return;
			}
			foreach (int index in indices)
			{
				if (index < 0 || index >= m_Vertices.Length)
				{
					Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: "
						+ indices.Length + ", VertexCount: " + m_Vertices.Length);
					return;
				}
			}
			if (submesh >= m_Indices.Count)
			{
				subMeshCount = submesh + 1;
			}
			m_Indices[submesh] = (int[])indices.Clone();
			m_Topologies[submesh] = topology;
			if (calculateBounds)
			{
				RecalculateBounds();
			}
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds();
				return;
			}
			Vector3 min = m_Vertices[0];
			Vector3 max = m_Vertices[0];
			for (int i = 1; i < m_Vertices.Length; i++)
			{
				min = Vector3.Min(min, m_Vertices[i]);
				max = Vector3.Max(max, m_Vertices[i]);
			}
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			m_Bounds = b;
		}

		// Each vertex gets the normalised sum of the (area-weighted) normals of the triangles that use it; with Unity's
		// clockwise front faces in a left-handed space the normal is Cross(b - a, c - a).
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[m_Vertices.Length];
			for (int s = 0; s < m_Indices.Count; s++)
			{
				int[] idx = m_Indices[s];
				if (m_Topologies[s] == MeshTopology.Triangles)
				{
					for (int i = 0; i + 2 < idx.Length; i += 3)
					{
						AddFaceNormal(sums, idx[i], idx[i + 1], idx[i + 2]);
					}
				}
				else if (m_Topologies[s] == MeshTopology.Quads)
				{
					for (int i = 0; i + 3 < idx.Length; i += 4)
					{
						AddFaceNormal(sums, idx[i], idx[i + 1], idx[i + 2]);
						AddFaceNormal(sums, idx[i], idx[i + 2], idx[i + 3]);
					}
				}
			}
			for (int i = 0; i < sums.Length; i++)
			{
				sums[i] = sums[i].normalized;
			}
			m_Normals = sums;
		}

		void AddFaceNormal(Vector3[] sums, int a, int b, int c)
		{
			Vector3 n = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
			sums[a] += n;
			sums[b] += n;
			sums[c] += n;
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_SharedMesh;

		// As in Unity, the first read gives this filter its own copy of a shared mesh, so editing it changes no other object.
		public Mesh mesh
		{
			get
			{
				if (m_SharedMesh == null)
				{
					m_SharedMesh = new Mesh();
					m_SharedMesh.instanceOwner = this;
				}
				else if (!ReferenceEquals(m_SharedMesh.instanceOwner, this))
				{
					m_SharedMesh = m_SharedMesh.CloneFor(this);
				}
				return m_SharedMesh;
			}
			set
			{
				m_SharedMesh = value;
				if (value != null && value.instanceOwner == null)
				{
					value.instanceOwner = this;
				}
			}
		}
	}

	public class Renderer : Component
	{
		Material[] m_SharedMaterials = new Material[0];

		public Material sharedMaterial
		{
			get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
			set
			{
				// A new array each time: a copy of this renderer made field by field must not share the slot.
				Material[] mats = m_SharedMaterials.Length > 0 ? (Material[])m_SharedMaterials.Clone() : new Material[1];
				mats[0] = value;
				m_SharedMaterials = mats;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_SharedMaterials.Clone(); }
			set { m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		// Unity makes this renderer its own copy of the shared material on first access, so changing it (its colour,
		// say) changes only this renderer.
		public Material material
		{
			get
			{
				if (m_SharedMaterials.Length == 0 || m_SharedMaterials[0] == null)
				{
					return null;
				}
				Material shared = m_SharedMaterials[0];
				if (ReferenceEquals(shared.instanceOwner, this))
				{
					return shared;
				}
				Material instance = Material.InstanceFor(shared, this);
				Material[] mats = (Material[])m_SharedMaterials.Clone();
				mats[0] = instance;
				m_SharedMaterials = mats;
				return instance;
			}
			set
			{
				sharedMaterial = value;
			}
		}

		public Material[] materials
		{
			get
			{
				Material[] mats = (Material[])m_SharedMaterials.Clone();
				bool changed = false;
				for (int i = 0; i < mats.Length; i++)
				{
					if (mats[i] != null && !ReferenceEquals(mats[i].instanceOwner, this))
					{
						mats[i] = Material.InstanceFor(mats[i], this);
						changed = true;
					}
				}
				if (changed)
				{
					m_SharedMaterials = mats;
				}
				return (Material[])mats.Clone();
			}
			set
			{
				sharedMaterials = value;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Material : Object
	{
		Shader m_Shader;
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

		// The Renderer this material was copied for by Renderer.material, if any.
		internal Renderer instanceOwner;

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = string.Empty;
		}

		public Material(Material source)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}
			name = source.name;
			m_Shader = source.m_Shader;
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Textures = new Dictionary<string, Texture>(source.m_Textures);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
			renderQueue = source.renderQueue;
		}

		internal static Material InstanceFor(Material shared, Renderer owner)
		{
			Material instance = new Material(shared);
			instance.name = shared.name + " (Instance)";
			instance.instanceOwner = owner;
			return instance;
		}

		public int renderQueue { get; set; } = -1;

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string name, Color value) { m_Colors[name] = value; }

		// A colour never set reads as white, the usual default of a shader's _Color.
		public Color GetColor(string name)
		{
			Color c;
			return m_Colors.TryGetValue(name, out c) ? c : Color.white;
		}

		public void SetTexture(string name, Texture value) { m_Textures[name] = value; }

		public Texture GetTexture(string name)
		{
			Texture t;
			return m_Textures.TryGetValue(name, out t) ? t : null;
		}
	}

	// Nothing is drawn, so a shader is only its name; Find answers one shader object per name.
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		Shader(string shaderName)
		{
			name = shaderName;
		}

		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			lock (s_Shaders)
			{
				Shader shader;
				// Any non-empty name gets a shader here, made on first request; Unity's Find
				// returns null when no shader has that name.
				if (!s_Shaders.TryGetValue(name, out shader))
				{
					shader = new Shader(name);
					s_Shaders[name] = shader;
				}
				return shader;
			}
		}
	}

	public sealed class Font : Object
	{
		public Font()
		{
			name = string.Empty;
			dynamic = true;
		}

		// A dynamic font of the operating system's font with this name (Unity's Font(string)).
		public Font(string name)
		{
			this.name = name;
			dynamic = true;
		}

		public bool dynamic { get; private set; }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		readonly string m_Text;

		public TextAsset(string text)
		{
			m_Text = text ?? string.Empty;
			m_Bytes = Encoding.UTF8.GetBytes(m_Text);
		}

		public string text { get { return m_Text; } }
	}

	// The look of the immediate-mode GUI; the game only keeps a reference to one.
	public sealed class GUISkin : Object
	{
	}
}
