// Stands in for UnityEngine.Transform: parent and ordered children, '/' path Find, local values, world position.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine;

public class Transform : Component, IEnumerable
{
	Transform p;
	internal List<Transform> kids = new();
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	public Transform parent { get => p; set => SetParent(value); }
	public Transform root => p ? p.root : this;
	public int childCount => kids.Count;
	public Transform GetChild(int index) => kids[index];
	public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
	Vector3 origin => p ? p.position : Vector3.zero;
	/// <summary>
	/// Sums parent positions, ignoring parent rotation and scale, unlike Unity.
	/// </summary>
	public Vector3 position { get => origin + localPosition; set => localPosition = value - origin; }
	public Quaternion rotation => p ? p.rotation * localRotation : localRotation;
	public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

	/// <summary>
	/// Keeps local values, unlike Unity, whose SetParent keeps the world position by default.
	/// </summary>
	public void SetParent(Transform parent)
	{
		Unlink();
		p = parent;
		if (p) p.kids.Add(this);
		else if (gameObject.in_scene) GameObject.roots.Add(gameObject);
		gameObject.Refresh();
	}

	internal void Unlink() { if (p) p.kids.Remove(this); else GameObject.roots.Remove(gameObject); }

	public Transform Find(string path)
	{
		Transform t = this;
		foreach (var n in path.Split('/')) t = t?.kids.Find(k => k.name == n);
		return t;
	}

	internal IEnumerable<Transform> Tree() => kids.ToArray().SelectMany(k => k.Tree()).Prepend(this);
}
