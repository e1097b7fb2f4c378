// Stand-in for Unity's asset types: TextAsset, Texture, Texture2D, Sprite, Material, Shader, AudioClip, Font, ScriptableObject. Missing art is blank; image sizes are read from the file headers.
using System;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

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
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    /// <summary>Takes its size from the image given to LoadImage (read from the PNG/JPEG/GIF/BMP header).</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        /// <summary>
        /// Only the width and height are read from the header, and markNonReadable is ignored;
        /// Unity decodes the pixels into the texture.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            int w, h;
            if (!ImageSize.TryRead(data, out w, out h)) return false;
            m_Width = w; m_Height = h;
            return true;
        }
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

    public sealed class Sprite : Object
    {
        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            // The rect, pivot and pixelsPerUnit are ignored, and the sprite only takes the
            // texture's name; Unity builds the sprite from that region of the texture.
            return new Sprite { name = texture != null ? texture.name : "" };
        }
    }

    public sealed class Shader : Object
    {
        internal Shader(string name) { this.name = name; }
        /// <summary>
        /// Always returns a new shader with the given name; Unity returns null when no shader of
        /// that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader(name); }
    }

    /// <summary>Nothing is drawn.</summary>
    public class Material : Object
    {
        public Material(Shader shader) { name = shader != null ? shader.name : ""; }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
        public float length { get; internal set; }
        public int samples { get; internal set; }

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
        public Font(string name) { this.name = name; }
    }

    public class ScriptableObject : Object
    {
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
    }
}
