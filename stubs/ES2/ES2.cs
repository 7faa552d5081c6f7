// Stands in for Easy Save 2: "file?tag=name" values kept as JSON files under the persistent path.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
	static JsonSerializerOptions o = new() { IncludeFields = true };

	static string Split(string path, out string tag)
	{
		int i = path.IndexOf("?tag=");
		tag = i < 0 ? null : path[(i + 5)..];
		return Path.Combine(Application.persistentDataPath, i < 0 ? path : path[..i]);
	}

	static JsonObject Read(string file) => File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)).AsObject() : new();

	public static void Save<T>(T data, string path)
	{
		var f = Split(path, out var tag);
		var j = Read(f);
		j[tag ?? ""] = JsonSerializer.SerializeToNode(data, o);
		File.WriteAllText(f, j.ToJsonString());
	}

	public static T Load<T>(string path)
	{
		var n = Read(Split(path, out var tag))[tag ?? ""];
		// A missing file or tag yields default in this stub, unlike Easy Save 2, which throws.
		return n == null ? default : n.Deserialize<T>(o);
	}

	public static bool Exists(string path)
	{
		var f = Split(path, out var tag);
		return File.Exists(f) && (tag == null || Read(f).ContainsKey(tag));
	}

	public static void Delete(string path)
	{
		var f = Split(path, out var tag);
		if (tag == null) File.Delete(f);
		else if (Read(f) is var j && j.Remove(tag)) File.WriteAllText(f, j.ToJsonString());
	}
}
