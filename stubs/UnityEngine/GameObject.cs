// Stands in for UnityEngine.GameObject: components, activation, messages and the registry of scene roots.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine;

public class GameObject : Object
{
	internal static List<GameObject> roots = new();
	internal List<Component> comps = new();
	/// <summary>
	/// Objects built while Resources is loading act as prefab assets. They stay out of the scene
	/// roots and, like Unity prefabs, are never active in the hierarchy.
	/// </summary>
	internal bool active_self = true, in_scene = !Resources.loading, keep;
	public Transform transform { get; }

	public GameObject(string name = "New Game Object")
	{
		this.name = name;
		comps.Add(transform = new Transform { gameObject = this });
		if (in_scene) roots.Add(this);
	}

	public static List<GameObject> SceneRoots() => new(roots);
	public bool activeSelf => active_self;
	public bool activeInHierarchy =>
		active_self && !destroyed && (transform.parent ? transform.parent.gameObject.activeInHierarchy : in_scene);

	public void SetActive(bool value) { if (active_self != value) { active_self = value; Refresh(); } }

	internal void Refresh()
	{
		foreach (var c in comps.ToArray()) (c as MonoBehaviour)?.Refresh();
		foreach (Transform k in transform) k.gameObject.Refresh();
	}

	internal void Kill()
	{
		foreach (Transform k in transform) k.gameObject.Kill();
		foreach (var c in comps.ToArray()) c.Kill();
		destroyed = true;
	}

	public Component AddComponent(Type type)
	{
		var c = (Component)Activator.CreateInstance(type, true);
		c.gameObject = this;
		comps.Add(c);
		if (c is MonoBehaviour m) { MonoBehaviour.all.Add(m); m.Refresh(); }
		return c;
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
	public T GetComponentInChildren<T>(bool includeInactive = false) =>
		transform.Tree().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.comps.OfType<T>())
			.FirstOrDefault();

	public void SendMessage(string method, object arg = null) { foreach (var c in comps.ToArray()) if (c) c.Call(method, arg); }

	public static GameObject Find(string path)
	{
		string p = path.TrimStart('/');
		int i = p.IndexOf('/');
		var hits = path.Contains('/')
			? roots.Where(r => r.name == (i < 0 ? p : p[..i])).Select(r => i < 0 ? r.transform : r.transform.Find(p[(i + 1)..]))
			: roots.SelectMany(r => r.transform.Tree()).Where(t => t.name == p);
		return hits.FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
	}
}
