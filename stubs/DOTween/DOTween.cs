// Stands in for DOTween (Demigiant): tweens that really interpolate, stepped by the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;
namespace DG.Tweening;

public enum Ease { Linear, OutQuad, InOutQuad, OutCubic, OutBack }
public enum LoopType { Restart, Yoyo }
public enum RotateMode { Fast, FastBeyond360 }

public static class DOTween
{
	internal static List<Tween> tweens = new();
	static DOTween() => PlayerLoop.onLateTick += Step;

	static void Step(float dt)
	{
		foreach (var t in tweens.ToArray())
		{
			if (t.target is UnityEngine.Object o && o == null) t.done = true;
			t.Goto(t.position + dt);
		}
		tweens.RemoveAll(t => t.done);
	}

	public static Tweener To(Func<float> getter, Action<float> setter, float end, float duration) =>
		new(() => new(getter(), 0, 0), v => setter(v.x), new(end, 0, 0), duration);
	public static Sequence Sequence() => new();
	public static void Kill(object idOrTarget)
	{
		foreach (var t in tweens) t.done |= Equals(t.id, idOrTarget) || Equals(t.target, idOrTarget);
	}
}

public abstract class Tween
{
	internal object id, target;
	internal Ease ease = Ease.OutQuad;
	internal int loops = 1;
	internal LoopType loop_type;
	internal float duration, position;
	internal bool started, done;
	internal Action on_complete;
	protected Tween(float duration) { this.duration = duration; DOTween.tweens.Add(this); }
	internal float full_duration => loops < 0 ? float.PositiveInfinity : duration * Math.Max(loops, 1);
	internal virtual void Begin() => started = true;
	internal abstract void Apply(float t);

	internal void Goto(float p)
	{
		if (done) return;
		if (!started) Begin();
		position = Math.Min(p, full_duration);
		done = position >= full_duration || duration <= 0;
		int loop = done ? Math.Max(loops, 1) - 1 : (int)(position / duration);
		float t = done ? 1 : position / duration - loop, u;
		if (loop_type == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
		u = 1 - t;
		Apply(ease switch
		{
			Ease.OutQuad => 1 - u * u,
			Ease.InOutQuad => t < 0.5f ? 2 * t * t : 1 - 2 * u * u,
			Ease.OutCubic => 1 - u * u * u,
			Ease.OutBack => 1 - u * u * (2.70158f * u - 1.70158f),
			_ => t
		});
		if (done) on_complete?.Invoke();
	}
}

public class Tweener : Tween
{
	Func<Vector3> get;
	Action<Vector3> set;
	Vector3 start, end;
	internal bool from, shortest;

	internal Tweener(Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, object target = null) : base(duration) =>
		(this.get, this.set, this.end, this.target) = (get, set, end, target);

	static float Wrap(float d) => ((d % 360) + 540) % 360 - 180;

	internal override void Begin()
	{
		base.Begin();
		start = get();
		if (from) (start, end) = (end, start);
		if (shortest) end = start + new Vector3(Wrap(end.x - start.x), Wrap(end.y - start.y), Wrap(end.z - start.z));
	}

	internal override void Apply(float t) => set(start + (end - start) * t);
}

public class Sequence : Tween
{
	List<(float at, Tween tween)> items = new();
	float last_at;
	internal Sequence() : base(0) => ease = Ease.Linear;

	public Sequence Insert(float at, Tween t)
	{
		DOTween.tweens.Remove(t);
		items.Insert(items.FindLastIndex(i => i.at <= at) + 1, (at, t));
		last_at = at;
		duration = Math.Max(duration, at + t.full_duration);
		return this;
	}

	public Sequence Append(Tween t) => Insert(duration, t);
	public Sequence Join(Tween t) => Insert(last_at, t);
	public Sequence InsertCallback(float at, Action callback) => Insert(at, new Sequence { on_complete = callback });
	public Sequence AppendCallback(Action callback) => InsertCallback(duration, callback);
	public Sequence AppendInterval(float interval) { duration += interval; return this; }
	/// <summary>
	/// Unlike DOTween, a looping Sequence does not replay its nested tweens. Once a child is done,
	/// Goto returns at once, so on later loops it stays at its end value.
	/// </summary>
	internal override void Apply(float t) { foreach (var (at, tw) in items) if (t * duration >= at) tw.Goto(t * duration - at); }
}

public static class TweenSettingsExtensions
{
	public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
	public static T SetLoops<T>(this T t, int loops, LoopType type = LoopType.Restart) where T : Tween
	{
		(t.loops, t.loop_type) = (loops, type);
		return t;
	}
	public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
	public static T OnComplete<T>(this T t, Action action) where T : Tween { t.on_complete = action; return t; }
	public static T From<T>(this T t) where T : Tweener { t.from = true; return t; }
}

public static class ShortcutExtensions
{
	public static Tweener DOLocalMove(this Transform tr, Vector3 to, float duration) =>
		new(() => tr.localPosition, v => tr.localPosition = v, to, duration, tr);
	public static Tweener DOLocalMoveX(this Transform tr, float to, float duration) =>
		new(() => tr.localPosition, v => tr.localPosition = new(v.x, tr.localPosition.y, tr.localPosition.z), new(to, 0, 0), duration, tr);
	public static Tweener DOLocalRotate(this Transform tr, Vector3 euler, float duration, RotateMode mode = RotateMode.Fast) =>
		new(() => tr.localRotation.eulerAngles, v => tr.localRotation = Quaternion.Euler(v), euler, duration, tr)
		{ shortest = mode == RotateMode.Fast };
	public static Tweener DOScale(this Transform tr, Vector3 to, float duration) =>
		new(() => tr.localScale, v => tr.localScale = v, to, duration, tr);
	public static Tweener DOScale(this Transform tr, float to, float duration) => tr.DOScale(new Vector3(to, to, to), duration);
	public static void DOKill(this Transform tr) => DOTween.Kill(tr);
}
