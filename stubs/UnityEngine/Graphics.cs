// Stands in for Unity's screen, camera, render texture, material and mesh types.
using System.Collections.Generic;
namespace UnityEngine;

public static class Screen
{
	public static int width = 1280, height = 720;
	public static void SetResolution(int w, int h, bool fullscreen) => (width, height) = (w, h);
}

public class Camera : Behaviour
{
	public bool orthographic = true;
	public float orthographicSize = 1, fieldOfView = 60;
	public RenderTexture targetTexture;
	public int renderCount;
	public float aspect => (float)Screen.width / Screen.height;
	/// <summary>
	/// Any camera found counts as main here; Unity returns only an enabled camera tagged
	/// MainCamera.
	/// </summary>
	public static Camera main => FindObjectOfType<Camera>();
	public void Render() => renderCount++;

	public Vector3 WorldToScreenPoint(Vector3 p)
	{
		Vector3 c = transform.position;
		float w = Screen.width / 2f, h = Screen.height / 2f;
		// Uses orthographic projection even when orthographic is false and ignores camera
		// rotation, unlike Unity.
		return new((p.x - c.x) / (orthographicSize * aspect) * w + w, (p.y - c.y) / orthographicSize * h + h, p.z - c.z);
	}

	public Vector3 ScreenToWorldPoint(Vector3 s)
	{
		Vector3 c = transform.position;
		float w = Screen.width / 2f, h = Screen.height / 2f;
		return new((s.x - w) / w * orthographicSize * aspect + c.x, (s.y - h) / h * orthographicSize + c.y, s.z + c.z);
	}
}

public class RenderTexture(int width, int height, int depth) : Object
{
	public static RenderTexture active;
	public int width = width, height = height, depth = depth;
}

public class Material : Object
{
	public Color color = Color.white;
	Dictionary<string, Vector2> uv = new();
	public void SetTextureOffset(string name, Vector2 v) => uv[name] = v;
	public Vector2 mainTextureOffset { get => uv.GetValueOrDefault("_MainTex"); set => uv["_MainTex"] = value; }
}

public class Mesh : Object
{
	public Vector3[] vertices = [];
	public Color32[] colors32 = [];
}

public class MeshFilter : Component
{
	Mesh m;
	public Mesh mesh { get => m ??= Cube(); set => m = value; }

	static Mesh Cube()
	{
		var v = new Vector3[24];
		for (int i = 0; i < 24; i++)
		{
			int f = i / 4;
			float s = f < 3 ? 0.5f : -0.5f, a = (i & 1) == 0 ? -0.5f : 0.5f, b = (i & 2) == 0 ? -0.5f : 0.5f;
			v[i] = f % 3 == 0 ? new(s, a, b) : f % 3 == 1 ? new(a, s, b) : new(a, b, s);
		}
		return new() { vertices = v };
	}
}

public class Renderer : Component
{
	Material m;
	public Material material { get => m ??= new(); set => m = value; }
}

public class MeshRenderer : Renderer { }
