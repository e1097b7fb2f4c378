// Stand-in for Unity's asset types: TextAsset, Texture, Texture2D, Sprite, Material, Shader, AudioClip, Font, Mesh, ScriptableObject. Missing art is blank; image sizes are read from the file headers.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes ?? new byte[0]; this.name = name; }

        /// <summary>The file as UTF-8 text (a byte-order mark is dropped).</summary>
        public string text
        {
            get
            {
                int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
            }
        }
        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }
        public long dataSize { get { return m_Bytes.Length; } }
        public override string ToString() { return text; }
    }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12,
        RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20,
        ETC_RGB4 = 34, ETC2_RGB = 45, ETC2_RGBA8 = 47, ASTC_4x4 = 48
    }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public Vector2 texelSize { get { return new Vector2(m_Width > 0 ? 1f / m_Width : 0, m_Height > 0 ? 1f / m_Height : 0); } }
    }

    /// <summary>Keeps the encoded image given to LoadImage (its size read from the PNG/JPEG/GIF/BMP header) and a pixel array for Get/SetPixel.</summary>
    public class Texture2D : Texture
    {
        byte[] m_Encoded;
        Color32[] m_Pixels;
        TextureFormat m_Format = TextureFormat.RGBA32;

        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { m_Format = textureFormat; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height) { m_Format = textureFormat; }
        internal Texture2D() : this(2, 2) { }

        public TextureFormat format { get { return m_Format; } }
        public int mipmapCount { get { return 1; } }
        public bool isReadable { get { return true; } }
        /// <summary>Not Unity: the encoded bytes last given to LoadImage (null if none).</summary>
        public byte[] EncodedBytes { get { return m_Encoded; } }

        static Texture2D s_White, s_Black;
        public static Texture2D whiteTexture { get { return s_White ?? (s_White = Solid("UnityWhite", new Color32(255, 255, 255, 255))); } }
        public static Texture2D blackTexture { get { return s_Black ?? (s_Black = Solid("UnityBlack", new Color32(0, 0, 0, 255))); } }
        static Texture2D Solid(string name, Color32 c)
        {
            var t = new Texture2D(4, 4) { name = name };
            var px = new Color32[16];
            for (int i = 0; i < px.Length; i++) px[i] = c;
            t.SetPixels32(px);
            return t;
        }

        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            int w, h;
            if (!ImageSize.TryRead(data, out w, out h)) return false;
            m_Encoded = (byte[])data.Clone();
            m_Width = w; m_Height = h;
            m_Pixels = null;
            return true;
        }
        public bool LoadRawTextureData(byte[] data) { m_Encoded = data; return data != null; }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int width, int height) { m_Width = width; m_Height = height; m_Pixels = null; m_Encoded = null; return true; }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { m_Format = format; return Resize(width, height); }

        Color32[] Pixels
        {
            get
            {
                int n = Math.Max(0, m_Width * m_Height);
                if (m_Pixels == null || m_Pixels.Length != n)
                {
                    m_Pixels = new Color32[n];
                    for (int i = 0; i < n; i++) m_Pixels[i] = new Color32(255, 255, 255, 255);
                }
                return m_Pixels;
            }
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width <= 0 || m_Height <= 0) return Color.white;
            x = Mathf.Clamp(x, 0, m_Width - 1); y = Mathf.Clamp(y, 0, m_Height - 1);
            return Pixels[y * m_Width + x];
        }
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            Pixels[y * m_Width + x] = color;
            m_Encoded = null;
        }
        public Color[] GetPixels()
        {
            var p = Pixels; var r = new Color[p.Length];
            for (int i = 0; i < p.Length; i++) r[i] = p[i];
            return r;
        }
        public void SetPixels(Color[] colors)
        {
            var p = Pixels;
            for (int i = 0; i < p.Length && i < colors.Length; i++) p[i] = colors[i];
            m_Encoded = null;
        }
        public Color32[] GetPixels32() { return (Color32[])Pixels.Clone(); }
        public void SetPixels32(Color32[] colors)
        {
            var p = Pixels;
            for (int i = 0; i < p.Length && i < colors.Length; i++) p[i] = colors[i];
            m_Encoded = null;
        }

        /// <summary>The loaded PNG as given, or the pixels encoded as a PNG.</summary>
        public byte[] EncodeToPNG()
        {
            if (m_Encoded != null && m_Encoded.Length > 8 && m_Encoded[0] == 0x89 && m_Encoded[1] == (byte)'P') return (byte[])m_Encoded.Clone();
            return Png.Encode(Pixels, m_Width, m_Height);
        }
        public byte[] EncodeToJPG() { return m_Encoded != null ? (byte[])m_Encoded.Clone() : EncodeToPNG(); }
        public byte[] EncodeToJPG(int quality) { return EncodeToJPG(); }
    }

    internal static class ImageSize
    {
        internal static bool TryRead(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
            {
                w = d[6] | (d[7] << 8); h = d[8] | (d[9] << 8);
                return w > 0 && h > 0;
            }
            if (d.Length >= 26 && d[0] == 'B' && d[1] == 'M')
            {
                w = BitConverter.ToInt32(d, 18); h = Math.Abs(BitConverter.ToInt32(d, 22));
                return w > 0 && h > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { i += 2; continue; }
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    internal static class Png
    {
        static uint[] s_Crc;

        internal static byte[] Encode(Color32[] px, int w, int h)
        {
            w = Math.Max(1, w); h = Math.Max(1, h);
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    int i = y * w + x;
                    Color32 c = i < px.Length ? px[i] : new Color32(255, 255, 255, 255);
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var o = new MemoryStream();
            o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            var ihdr = new byte[13];
            Be(ihdr, 0, (uint)w); Be(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(o, "IHDR", ihdr);
            Chunk(o, "IDAT", z.ToArray());
            Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }

        static void Be(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream o, string type, byte[] data)
        {
            var len = new byte[4]; Be(len, 0, (uint)data.Length);
            o.Write(len, 0, 4);
            byte[] t = Encoding.ASCII.GetBytes(type);
            o.Write(t, 0, 4);
            o.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, t), data) ^ 0xFFFFFFFFu;
            var c = new byte[4]; Be(c, 0, crc);
            o.Write(c, 0, 4);
        }

        static uint Crc(uint crc, byte[] data)
        {
            if (s_Crc == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_Crc = table;
            }
            foreach (byte b in data) crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }

    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) { return Create(texture, rect, pivot, pixelsPerUnit); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            var s = Create(texture, rect, pivot, pixelsPerUnit);
            s.border = border;
            return s;
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        internal Shader(string name) { this.name = name; }
        public static Shader Find(string name) { return new Shader(name); }
        public static int PropertyToID(string name)
        {
            lock (s_Ids)
            {
                int id;
                if (!s_Ids.TryGetValue(name, out id)) { id = s_Ids.Count + 1; s_Ids[name] = id; }
                return id;
            }
        }
        public int renderQueue { get; set; } = 2000;
    }

    /// <summary>Keeps the properties set on it; nothing is drawn.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            if (source != null)
            {
                shader = source.shader;
                foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
                name = source.name;
                renderQueue = source.renderQueue;
            }
        }
        internal Material() { }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return (Vector2)GetVector("_MainTex_ST_Offset"); } set { SetVector("_MainTex_ST_Offset", value); } }
        public Vector2 mainTextureScale
        {
            get { return m_Props.ContainsKey("_MainTex_ST_Scale") ? (Vector2)GetVector("_MainTex_ST_Scale") : Vector2.one; }
            set { SetVector("_MainTex_ST_Scale", value); }
        }
        public string[] shaderKeywords { get; set; } = new string[0];

        public bool HasProperty(string name) { return m_Props.ContainsKey(name) || name == "_Color" || name == "_MainTex"; }
        public bool HasProperty(int nameID) { return true; }
        public void SetColor(string name, Color value) { m_Props[name] = value; }
        public Color GetColor(string name) { return m_Props.TryGetValue(name, out object v) && v is Color c ? c : Color.white; }
        public void SetFloat(string name, float value) { m_Props[name] = value; }
        public float GetFloat(string name) { return m_Props.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetInt(string name, int value) { m_Props[name] = (float)value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetVector(string name, Vector4 value) { m_Props[name] = value; }
        public Vector4 GetVector(string name) { return m_Props.TryGetValue(name, out object v) && v is Vector4 f ? f : Vector4.zero; }
        public void SetTexture(string name, Texture value) { m_Props[name] = value; }
        public Texture GetTexture(string name) { return m_Props.TryGetValue(name, out object v) ? v as Texture : null; }
        public void SetTextureOffset(string name, Vector2 value) { m_Props[name + "_ST_Offset"] = (Vector4)value; }
        public Vector2 GetTextureOffset(string name) { return (Vector2)GetVector(name + "_ST_Offset"); }
        public void SetTextureScale(string name, Vector2 value) { m_Props[name + "_ST_Scale"] = (Vector4)value; }
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
        public void CopyPropertiesFromMaterial(Material mat) { if (mat != null) foreach (var kv in mat.m_Props) m_Props[kv.Key] = kv.Value; }
    }

    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
        public float length { get; internal set; }
        public int samples { get; internal set; }
        public int channels { get; internal set; } = 1;
        public int frequency { get; internal set; } = 44100;
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
        public bool preloadAudioData { get { return true; } }
        public bool LoadAudioData() { return true; }
        public bool UnloadAudioData() { return true; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name, samples = lengthSamples, channels = channels, frequency = frequency,
                length = frequency > 0 ? (float)lengthSamples / frequency : 0f
            };
        }

        /// <summary>Length from a WAV header; other formats give 0.</summary>
        internal static AudioClip FromFile(byte[] data, string name)
        {
            var clip = new AudioClip { name = name };
            try
            {
                if (data.Length >= 44 && Encoding.ASCII.GetString(data, 0, 4) == "RIFF" && Encoding.ASCII.GetString(data, 8, 4) == "WAVE")
                {
                    int pos = 12, channels = 1, rate = 44100, bits = 16;
                    while (pos + 8 <= data.Length)
                    {
                        string id = Encoding.ASCII.GetString(data, pos, 4);
                        int size = BitConverter.ToInt32(data, pos + 4);
                        if (id == "fmt ")
                        {
                            channels = BitConverter.ToInt16(data, pos + 10);
                            rate = BitConverter.ToInt32(data, pos + 12);
                            bits = BitConverter.ToInt16(data, pos + 22);
                        }
                        else if (id == "data")
                        {
                            int frame = Math.Max(1, channels * bits / 8);
                            clip.channels = channels; clip.frequency = rate;
                            clip.samples = size / frame;
                            clip.length = rate > 0 ? (float)clip.samples / rate : 0f;
                            break;
                        }
                        pos += 8 + size + (size & 1);
                    }
                }
            }
            catch (Exception) { }
            return clip;
        }
    }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
        public bool dynamic { get { return true; } }
        public int fontSize { get { return 16; } }
        public string[] fontNames { get; set; } = new string[0];
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname); }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public int vertexCount { get { return vertices.Length; } }
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; colors32 = new Color32[0]; triangles = new int[0]; normals = new Vector3[0]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals() { }
        public void MarkDynamic() { }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(className);
                if (t != null) return CreateInstance(t);
            }
            return null;
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            foreach (var msg in new[] { "Awake", "OnEnable" })
            {
                MethodInfo mi = null;
                for (Type c = type; c != null && c != typeof(ScriptableObject) && mi == null; c = c.BaseType)
                    mi = c.GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (mi == null) continue;
                try { mi.Invoke(so, BindingFlags.DoNotWrapExceptions, null, null, null); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }
}
