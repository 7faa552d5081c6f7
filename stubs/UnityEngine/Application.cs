// Stands in for UnityEngine's Application, Resources, TextAsset, Time, Debug, RuntimePlatform and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace UnityEngine;

public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

public static class Application
{
	public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	public static string loadedLevelName = "";
	public static Action<string, bool> sceneLoader;
	static List<(string, bool)> pending = new();
	public static string dataPath => Directory.GetCurrentDirectory() + "/Data";
	/// <summary>
	/// Unlike Unity's fixed per-app folder, this is a Persistent folder under the current working
	/// directory, created on each read.
	/// </summary>
	public static string persistentDataPath => Directory.CreateDirectory(Directory.GetCurrentDirectory() + "/Persistent").FullName;
	public static void LoadLevel(string name) => pending.Add((name, false));
	public static void LoadLevelAdditive(string name) => pending.Add((name, true));
	public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

	internal static void Flush()
	{
		var now = pending.ToArray();
		pending.Clear();
		foreach (var (name, additive) in now)
		{
			if (!additive)
			{
				foreach (var r in GameObject.SceneRoots()) if (!r.keep) Object.Destroy(r);
				loadedLevelName = name;
			}
			sceneLoader?.Invoke(name, additive);
		}
	}
}

public static class Resources
{
	public static Func<string, GameObject> prefabLoader;
	internal static bool loading;
	static Dictionary<string, Object> cache = new();
	public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
	public static Object Load(string path) => Load(path, typeof(GameObject));

	public static Object Load(string path, Type type)
	{
		string key = type.Name + ":" + path;
		if (cache.TryGetValue(key, out var o)) return o;
		if (type == typeof(TextAsset))
		{
			var f = new[] { ".csv", ".txt", ".json" }.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e))
				.FirstOrDefault(File.Exists);
			o = f == null ? null : new TextAsset { text = File.ReadAllText(f) };
		}
		else
		{
			bool was = loading;
			loading = true;
			o = prefabLoader?.Invoke(path);
			(o as GameObject)?.SetActive(true);
			loading = was;
		}
		return cache[key] = o;
	}
}

public class TextAsset : Object { public string text; }
public static class Time { public static float deltaTime, time; public static int frameCount; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public class ExecuteInEditMode : Attribute { }
public class SerializeField : Attribute { }
