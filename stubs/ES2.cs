// Stand-in for Easy Save 2 (ES2): one JSON file per key under persistentDataPath.
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };

	static string PathOf(string key) { return Path.Combine(Application.persistentDataPath, key + ".es2"); }

	public static void Save<T>(T data, string key)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(PathOf(key), JsonSerializer.Serialize(data, options));
	}

	public static T Load<T>(string key) { return JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(key)), options); }
	public static T[] LoadArray<T>(string key) { return Load<T[]>(key); }
	public static bool Exists(string key) { return File.Exists(PathOf(key)); }
}
