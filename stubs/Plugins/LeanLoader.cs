// Stand-in for LeanLoader (Dented Pixel's image loader): LeanLoader.load(url, options) fetches an
// image over real HTTP (System.Net.Http, off the main thread), decodes it into a Texture2D with
// Texture2D.LoadImage and calls the setOnLoad callback on the engine loop: with the texture, or
// with null when the URL is empty, the fetch fails or the bytes are not an image. setUseCache
// keeps loaded textures in memory by URL; setUseFile keeps the downloaded bytes in a file cache
// under Application.persistentDataPath/LeanLoaderCache, used while younger than setCacheLife
// seconds (0 = no limit).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public class LLOptions
{
    internal Action<Texture2D> onLoad;
    internal bool useFile;
    internal bool useCache;
    internal int cacheLife;

    public LLOptions setOnLoad(Action<Texture2D> onLoad) { this.onLoad = onLoad; return this; }
    public LLOptions setUseFile(bool useFile) { this.useFile = useFile; return this; }
    public LLOptions setUseCache(bool useCache) { this.useCache = useCache; return this; }
    public LLOptions setCacheLife(int cacheLife) { this.cacheLife = cacheLife; return this; }
}

public static class LeanLoader
{
    static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
    static readonly Dictionary<string, Texture2D> memory = new Dictionary<string, Texture2D>();

    public static void load(string url, LLOptions options)
    {
        if (options == null) options = new LLOptions();
        Action<Texture2D> done = options.onLoad ?? (t => { });
        if (string.IsNullOrEmpty(url))
        {
            StandInLoop.Post(() => done(null));
            return;
        }
        Texture2D cached;
        if (options.useCache && memory.TryGetValue(url, out cached) && cached != null)
        {
            StandInLoop.Post(() => done(cached));
            return;
        }
        int token = StandInLoop.EnsureRunner();
        string cacheFile = options.useFile ? CachePath(url) : null;
        int cacheLife = options.cacheLife;
        bool useCache = options.useCache;
        Task.Run(async () =>
        {
            byte[] bytes = null;
            string error = null;
            try { bytes = await Fetch(url, cacheFile, cacheLife); }
            catch (Exception e) { error = e.Message; }
            StandInLoop.PostFromThread(() =>
            {
                if (error != null) Debug.LogWarning("LeanLoader: " + url + ": " + error);
                Texture2D tex = null;
                if (bytes != null)
                {
                    tex = new Texture2D(2, 2);
                    if (!tex.LoadImage(bytes)) tex = null;
                }
                if (tex != null && useCache) memory[url] = tex;
                done(tex);
            }, token);
        });
    }

    static async Task<byte[]> Fetch(string url, string cacheFile, int cacheLife)
    {
        if (cacheFile != null && File.Exists(cacheFile)
            && (cacheLife <= 0 || (DateTime.UtcNow - File.GetLastWriteTimeUtc(cacheFile)).TotalSeconds < cacheLife))
            return File.ReadAllBytes(cacheFile);
        byte[] bytes;
        var uri = new Uri(url);
        if (uri.IsFile) bytes = File.ReadAllBytes(uri.LocalPath);
        else
        {
            using (var resp = await http.GetAsync(uri))
            {
                if (!resp.IsSuccessStatusCode) return null;
                bytes = await resp.Content.ReadAsByteArrayAsync();
            }
        }
        if (cacheFile != null && bytes != null && bytes.Length > 0)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
            File.WriteAllBytes(cacheFile, bytes);
        }
        return bytes;
    }

    static string CachePath(string url)
    {
        byte[] hash;
        using (var sha = SHA1.Create()) hash = sha.ComputeHash(Encoding.UTF8.GetBytes(url));
        return Path.Combine(Application.persistentDataPath, "LeanLoaderCache", BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant());
    }
}
