using System.IO;
using UnityEngine;

/// <summary>
/// Files under the app's persistent data folder, addressed by paths relative to it.
/// </summary>
public static class RENNETRAFileUtil
{
	public static string GetPersistentPath(string relativePath)
	{
		return Path.Combine(Application.persistentDataPath, relativePath);
	}

	public static bool ExistsPersistent(string relativePath)
	{
		return File.Exists(GetPersistentPath(relativePath));
	}

	public static byte[] ReadPersistent(string relativePath)
	{
		return File.ReadAllBytes(GetPersistentPath(relativePath));
	}

	public static void WritePersistent(byte[] data, string relativePath)
	{
		string path = GetPersistentPath(relativePath);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, data);
	}
}
