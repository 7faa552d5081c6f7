// Stands in for Unity's maths types: vectors, Quaternion, Matrix4x4, Color, Rect, Mathf, Random.
using System;
using N = System.Numerics.Matrix4x4;
namespace UnityEngine;

public record struct Vector2(float x, float y)
{
	public float x = x, y = y;
	public static readonly Vector2 zero = new(0, 0);
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

/// <summary>
/// As record structs, these vectors and Quaternion compare exactly with ==. Unity's == treats
/// nearly equal vectors, and q and -q, as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
	public float x = x, y = y, z = z;
	public static readonly Vector3 zero = new(0, 0, 0), one = new(1, 1, 1), up = new(0, 1, 0), right = new(1, 0, 0), forward = new(0, 0, 1);
	public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Vector4(float x, float y, float z, float w)
{
	public float x = x, y = y, z = z, w = w;
	public static implicit operator Vector3(Vector4 v) => new(v.x, v.y, v.z);
}

public record struct Quaternion(float x, float y, float z, float w)
{
	public float x = x, y = y, z = z, w = w;
	public static readonly Quaternion identity = new(0, 0, 0, 1);

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		axis /= axis.magnitude;
		float h = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
		return new(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(h));
	}

	public static Quaternion Euler(float x, float y, float z) =>
		AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

	public Vector3 eulerAngles
	{
		get
		{
			float sx = Mathf.Clamp(2 * (w * x - y * z), -1, 1);
			var e = new Vector3(MathF.Asin(sx), MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)),
				MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))) * Mathf.Rad2Deg;
			return new((e.x + 360) % 360, (e.y + 360) % 360, (e.z + 360) % 360);
		}
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
}

public struct Matrix4x4
{
	N m;
	public static readonly Matrix4x4 identity = new() { m = N.Identity };
	public void SetTRS(Vector3 p, Quaternion q, Vector3 s) =>
		m = N.CreateScale(s.x, s.y, s.z) * N.CreateFromQuaternion(new(q.x, q.y, q.z, q.w)) * N.CreateTranslation(p.x, p.y, p.z);
	public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) => new() { m = b.m * a.m };
	public Vector4 GetColumn(int i) => new(m[i, 0], m[i, 1], m[i, 2], m[i, 3]);
}

public record struct Color(float r, float g, float b, float a = 1)
{
	public float r = r, g = g, b = b, a = a;
	public static readonly Color white = new(1, 1, 1), black = new(0, 0, 0), red = new(1, 0, 0), green = new(0, 1, 0), blue = new(0, 0, 1),
		grey = new(0.5f, 0.5f, 0.5f);
	public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public record struct Color32(byte r, byte g, byte b, byte a)
{
	public byte r = r, g = g, b = b, a = a;
	static byte B(float f) => (byte)MathF.Round(Mathf.Clamp01(f) * 255);
	public static implicit operator Color(Color32 c) => new(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	public static implicit operator Color32(Color c) => new(B(c.r), B(c.g), B(c.b), B(c.a));
}

public record struct Rect(float x, float y, float width, float height)
{
	public float x = x, y = y, width = width, height = height;
}

public static class Mathf
{
	public const float PI = MathF.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
	public static float Sin(float f) => MathF.Sin(f);
	public static float Abs(float f) => Math.Abs(f);
	public static float Min(float a, float b) => Math.Min(a, b);
	public static int Min(int a, int b) => Math.Min(a, b);
	public static float Max(float a, float b) => Math.Max(a, b);
	public static int Max(int a, int b) => Math.Max(a, b);
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => Clamp(v, 0, 1);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static int FloorToInt(float f) => (int)MathF.Floor(f);
	public static int RoundToInt(float f) => (int)MathF.Round(f);
}

public static class Random
{
	/// <summary>
	/// Seeded with 0, so every run draws the same sequence unless InitState is called; Unity seeds
	/// from the clock at startup.
	/// </summary>
	static System.Random r = new(0);
	public static void InitState(int seed) => r = new(seed);
	/// <summary>
	/// Never returns max, whereas Unity's float Range includes it.
	/// </summary>
	public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
	public static int Range(int min, int max) => max > min ? r.Next(min, max) : min;
}
