// Stands in for UnityEngine's Component, Behaviour, MonoBehaviour (messages by reflection, coroutines) and player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Reflection.BindingFlags;
namespace UnityEngine;

public class Component : Object
{
	static Dictionary<(Type, string, int), MethodInfo> methods = new();
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public Component GetComponent(Type type) => gameObject.GetComponent(type);
	public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
	public void SendMessage(string method, object arg = null) => gameObject.SendMessage(method, arg);
	internal virtual void Kill() => destroyed = true;

	internal void Call(string method, object arg = null)
	{
		int n = arg == null ? 0 : 1;
		var key = (GetType(), method, n);
		if (!methods.TryGetValue(key, out var m))
			for (var t = GetType(); t != null && m == null; t = t.BaseType)
				methods[key] = m = t.GetMethods(Instance | Public | NonPublic | DeclaredOnly)
					.Where(x => x.Name == method && x.GetParameters().Length <= n).MaxBy(x => x.GetParameters().Length);
		m?.Invoke(this, DoNotWrapExceptions, null, n == 0 || m.GetParameters().Length == 0 ? null : new[] { arg }, null);
	}
}

public class Behaviour : Component
{
	bool on = true;
	public bool enabled { get => on; set { on = value; (this as MonoBehaviour)?.Refresh(); } }
}

public class MonoBehaviour : Behaviour
{
	internal static List<MonoBehaviour> all = new();
	internal bool awoken, started, live;
	internal List<Coroutine> routines = new();

	internal void Refresh()
	{
		if (destroyed) return;
		if (!gameObject.activeInHierarchy) routines.Clear();
		else if (!awoken) { awoken = true; Call("Awake"); }
		bool want = enabled && gameObject.activeInHierarchy && !destroyed;
		if (want != live) Call((live = want) ? "OnEnable" : "OnDisable");
	}

	internal override void Kill()
	{
		routines.Clear();
		if (live) { live = false; Call("OnDisable"); }
		if (awoken) Call("OnDestroy");
		base.Kill();
	}

	public Coroutine StartCoroutine(IEnumerator routine)
	{
		var c = new Coroutine();
		c.stack.Push(routine);
		if (c.Step()) routines.Add(c);
		return c;
	}

	public void StopAllCoroutines() => routines.Clear();
	/// <summary>
	/// Runs as a coroutine in this stub, so StopAllCoroutines also cancels it, unlike Unity, where
	/// Invoke calls survive StopAllCoroutines and only CancelInvoke stops them.
	/// </summary>
	public void Invoke(string method, float time) => StartCoroutine(Later(method, time));
	IEnumerator Later(string method, float time) { yield return new WaitForSeconds(time); Call(method); }
	internal void Tick() { foreach (var c in routines.ToArray()) if (routines.Contains(c) && !c.Step()) routines.Remove(c); }
}

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

public sealed class Coroutine
{
	internal Stack<IEnumerator> stack = new();
	int frame = -1;
	float until;

	internal bool Step()
	{
		if (Time.frameCount <= frame || Time.time < until - 1e-4f) return true;
		while (stack.Count > 0)
		{
			var e = stack.Peek();
			if (!e.MoveNext()) stack.Pop();
			else if (e.Current is IEnumerator n) stack.Push(n);
			else
			{
				frame = Time.frameCount;
				// Any other yielded value just waits for a later frame, so a yielded Coroutine is
				// not awaited and WaitForEndOfFrame does not resume in the same frame, unlike
				// Unity.
				until = Time.time + ((e.Current as WaitForSeconds)?.seconds ?? 0);
				return true;
			}
		}
		return false;
	}
}

public static class PlayerLoop
{
	public static Action<float> onLateTick;

	public static void RunFrame(float dt)
	{
		Time.deltaTime = dt;
		Time.time += dt;
		Time.frameCount++;
		MonoBehaviour.all.RemoveAll(m => m.destroyed);
		var list = MonoBehaviour.all.ToArray();
		foreach (var m in list) if (m.live && !m.started) { m.started = true; m.Call("Start"); }
		foreach (var m in list) if (m.live && m.started) m.Call("Update");
		foreach (var m in list) m.Tick();
		foreach (var m in list) if (m.live && m.started) m.Call("LateUpdate");
		onLateTick?.Invoke(dt);
		Application.Flush();
	}
}
