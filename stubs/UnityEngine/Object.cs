// Stands in for UnityEngine.Object: Unity's null rule, Destroy, Instantiate, FindObjectOfType, DontDestroyOnLoad.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Reflection.BindingFlags;
#pragma warning disable 660, 661
namespace UnityEngine;

public class Object
{
	internal bool destroyed;
	public virtual string name { get; set; }
	public static bool operator ==(Object a, Object b) => a?.destroyed != false ? b?.destroyed != false : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static implicit operator bool(Object o) => o?.destroyed == false;

	/// <summary>
	/// This stub destroys at once, so the object compares equal to null right after the call,
	/// unlike Unity, which delays destruction until after the current Update loop.
	/// </summary>
	public static void Destroy(Object o)
	{
		if (!o) return;
		if (o is GameObject g) { g.Kill(); g.transform.Unlink(); }
		else if (o is Component c) { c.Kill(); c.gameObject.comps.Remove(c); }
		o.destroyed = true;
	}

	public static void DontDestroyOnLoad(Object o) => GO(o).transform.root.gameObject.keep = true;
	public static T FindObjectOfType<T>() where T : Object =>
		GameObject.roots.Select(r => r.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

	public static T Instantiate<T>(T original) where T : Object
	{
		var map = new Dictionary<Object, Object>();
		GameObject s = GO(original), g = Copy(s, null, map);
		g.name += "(Clone)";
		foreach (var c in map.Values.OfType<Component>())
			for (var t = c.GetType(); t != null; t = t.BaseType)
				foreach (var f in t.GetFields(Instance | Public | NonPublic | DeclaredOnly))
					if (f.GetValue(c) is Object v && map.TryGetValue(v, out var n)) f.SetValue(c, n);
		g.SetActive(s.activeSelf);
		return (T)map[original];
	}

	static GameObject Copy(GameObject s, Transform p, Dictionary<Object, Object> map)
	{
		var g = new GameObject(s.name) { active_self = p != null && s.activeSelf };
		Transform t = g.transform, f = s.transform;
		if (p != null) t.SetParent(p);
		(t.localPosition, t.localRotation, t.localScale, map[s], map[f]) = (f.localPosition, f.localRotation, f.localScale, g, t);
		foreach (var c in s.comps.Skip(1))
		{
			var k = (Component)c.MemberwiseClone();
			k.gameObject = g;
			g.comps.Add(k);
			map[c] = k;
			if (k is MonoBehaviour m) { m.awoken = m.started = m.live = false; m.routines = new(); MonoBehaviour.all.Add(m); }
		}
		foreach (Transform k in f) Copy(k.gameObject, t, map);
		return g;
	}

	static GameObject GO(Object o) => o as GameObject ?? ((Component)o).gameObject;
}
