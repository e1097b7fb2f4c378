// Stand-in for UnityEngine.Resources: loads files under Resources.RootPath by path without extension; a prefab, texture, sprite, material, sound or font with no file comes back blank.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        static readonly string[] TextExt = { ".txt", ".bytes", ".json", ".csv", ".xml", ".html", ".htm", ".yaml", ".yml", ".md", ".fnt" };
        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".tga", ".psd" };
        static readonly string[] AudioExt = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        /// <summary>Not Unity: the folder standing in for the game's Resources (default: "Resources" beside the program).</summary>
        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string norm = path.Replace('\\', '/').Trim('/');

            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = Load(norm, typeof(GameObject)) as GameObject;
                return prefab != null ? prefab.GetComponent(type) : null;
            }

            string key = type.FullName + "|" + norm;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && !Object.IsNullOrDestroyed(cached)) return cached;

            Object result = LoadUncached(norm, type);
            if (result != null) s_Cache[key] = result;
            return result;
        }

        static Object LoadUncached(string path, Type type)
        {
            string assetName = path.Contains("/") ? path.Substring(path.LastIndexOf('/') + 1) : path;
            List<string> files = FindFiles(path);
            string text = Pick(files, TextExt), image = Pick(files, ImageExt), audio = Pick(files, AudioExt);

            // A GameObject load gives a blank prefab whether or not a file exists; Unity's
            // Resources.Load returns null when nothing is at the path.
            if (type == typeof(GameObject))
                return BlankPrefab(assetName);
            if (type == typeof(TextAsset))
            {
                string f = text ?? (files.Count > 0 ? files[0] : null);
                return f != null ? new TextAsset(File.ReadAllBytes(f), assetName) : null;
            }
            // With no image file this gives a blank 2x2 texture, and the Sprite branch below gives
            // a sprite over one; Unity returns null.
            if (type == typeof(Texture2D) || type == typeof(Texture))
                return LoadTexture(image, assetName);
            if (type == typeof(Sprite))
            {
                Texture2D tex = LoadTexture(image, assetName);
                return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            // With no audio file this gives an empty clip, and Material, Font and Shader below are
            // made from the name alone, file or not; Unity returns null for a path with no asset.
            if (type == typeof(AudioClip))
                return audio != null ? AudioClip.FromFile(File.ReadAllBytes(audio), assetName) : new AudioClip { name = assetName };
            if (type == typeof(Material))
                return new Material(Shader.Find("Standard")) { name = assetName };
            if (type == typeof(Font))
                return new Font(assetName);
            if (type == typeof(Shader))
                return new Shader(assetName);
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            {
                if (text == null) return null;
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(text), so);
                so.name = assetName;
                return so;
            }
            if (type == typeof(Object))
            {
                if (text != null) return new TextAsset(File.ReadAllBytes(text), assetName);
                if (image != null) return LoadTexture(image, assetName);
                if (audio != null) return AudioClip.FromFile(File.ReadAllBytes(audio), assetName);
                // No file: the missing asset stands for a prefab, as the game's untyped loads expect.
                return BlankPrefab(assetName);
            }
            return null;
        }

        static Texture2D LoadTexture(string file, string name)
        {
            var tex = new Texture2D(2, 2) { name = name };
            if (file != null) tex.LoadImage(File.ReadAllBytes(file));
            return tex;
        }

        /// <summary>A blank prefab asset: not in the scene (no messages, not found by FindObjectOfType, kept across loads).</summary>
        static GameObject BlankPrefab(string name)
        {
            var go = new GameObject(name, new GameObject.Suspended());
            go.m_IsAsset = true;
            go.m_IsBlank = true;
            return go;
        }

        static string Pick(List<string> files, string[] exts)
        {
            foreach (var ext in exts)
                foreach (var f in files)
                    if (string.Equals(Path.GetExtension(f), ext, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        /// <summary>Files whose path under RootPath without extension is path (case-insensitive, as Unity's Resources).</summary>
        static List<string> FindFiles(string path)
        {
            var result = new List<string>();
            string dir = RootPath;
            if (!Directory.Exists(dir)) return result;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                string next = null;
                foreach (var d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; if (Path.GetFileName(d) == parts[i]) break; }
                if (next == null) return result;
                dir = next;
            }
            string last = parts[parts.Length - 1];
            foreach (var f in Directory.GetFiles(dir))
            {
                string fn = Path.GetFileName(f);
                if (fn.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                // A name given with its extension also matches here; Unity's Resources paths must
                // leave the extension out, and one that keeps it finds nothing.
                if (string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(fn, last, StringComparison.OrdinalIgnoreCase))
                    result.Add(f);
            }
            return result;
        }
    }
}
