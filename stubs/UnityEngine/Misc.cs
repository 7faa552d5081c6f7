// Stands in for Unity's colliders, audio source and JsonUtility.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
namespace UnityEngine;

public class Collider : Component { public bool enabled = true; }
public class BoxCollider : Collider { }
public class AudioSource : Behaviour { public float volume { get; set; } = 1; }

public static class JsonUtility
{
	static JsonSerializerOptions o = new()
	{
		IncludeFields = true,
		TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { i =>
		{
			// Private [SerializeField] fields are not serialized here, unlike Unity's JsonUtility;
			// only public fields remain.
			for (int k = i.Properties.Count - 1; k >= 0; k--)
				if (i.Properties[k].AttributeProvider is PropertyInfo) i.Properties.RemoveAt(k);
		} } }
	};
	public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), o);
	public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, o);
}
