// Replacement for the DOTween tweening library (DG.Tweening), not DOTween itself: the members the
// game's scripts call, tweening for real on the stand-in engine's frames. A tween starts on the
// next frame and reads its start value then; a tween whose target was destroyed, or whose setter
// throws, is killed quietly (safe mode).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum LoopType { Restart, Yoyo }

	public enum Ease { Linear, OutQuad, InOutQuad, OutElastic }

	public enum LogBehaviour { ErrorsOnly }

	public static class DOTween
	{
		static readonly List<Tween> running = new List<Tween>();
		static readonly List<Tween> starting = new List<Tween>();

		/// <summary>
		/// All three arguments are ignored here. In DOTween, Init applies the recycling, safe-mode
		/// and log settings; this replacement always runs its own safe mode.
		/// </summary>
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }

		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			return Add(new Tweener(getter, setter, endValue, duration));
		}

		public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
		{
			return To(() => startValue, setter, endValue, duration);
		}

		/// <summary>A float tween, carried in x of the Vector3 tween.</summary>
		internal static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return To(() => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);
		}

		public static Sequence Sequence() { return Add(new Sequence()); }

		internal static T Add<T>(T tween) where T : Tween
		{
			starting.Add(tween);
			return tween;
		}

		internal static void Own(Tween child) { starting.Remove(child); }

		internal static void KillAll()
		{
			running.Clear();
			starting.Clear();
		}

		internal static void Tick(float deltaTime)
		{
			foreach (Tween t in running.ToList())
			{
				bool done;
				try
				{
					done = (!(t.target is null) && !t.target) || t.Tick(deltaTime);
				}
				catch (Exception)
				{
					done = true;
				}
				if (done) running.Remove(t);
			}
			running.AddRange(starting);
			starting.Clear();
		}
	}

	public abstract class Tween
	{
		internal UnityEngine.Object target;
		internal int loops = 1;
		internal LoopType loopType;
		internal float delay;
		internal bool relative;
		internal Ease ease = Ease.OutQuad;
		internal Action onComplete;
		float elapsed;

		/// <summary>Length of one loop, delay left out.</summary>
		internal abstract float Cycle { get; }

		internal float Full { get { return loops < 0 ? float.PositiveInfinity : Cycle * loops; } }

		/// <summary>Puts the tween at time t, past its delay, within its loops.</summary>
		internal void Goto(float t)
		{
			int loop = Cycle > 0 ? (int)(t / Cycle) : 0;
			float inLoop = t - loop * Cycle;
			if (t >= Full) { loop = loops - 1; inLoop = Cycle; }
			if (loopType == LoopType.Yoyo && loop % 2 == 1) inLoop = Cycle - inLoop;
			Apply(inLoop);
		}

		internal abstract void Apply(float timeInLoop);

		/// <summary>Advances the tween; true once it has completed.</summary>
		internal bool Tick(float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < delay) return false;
			bool completed = elapsed - delay >= Full - 0.0001f;
			Goto(completed ? Full : elapsed - delay);
			if (!completed) return false;
			onComplete?.Invoke();
			return true;
		}

		public Tween SetRelative() { relative = true; return this; }

		public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

		public Tween SetEase(Ease ease) { this.ease = ease; return this; }

		public Tween SetDelay(float delay) { this.delay = delay; return this; }

		public Tween OnComplete(Action action) { onComplete = action; return this; }
	}

	public class Tweener : Tween
	{
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		readonly float duration;
		Vector3 start, end;
		bool started;

		internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			this.getter = getter;
			this.setter = setter;
			end = endValue;
			this.duration = duration;
		}

		internal override float Cycle { get { return duration; } }

		internal override void Apply(float timeInLoop)
		{
			if (!started)
			{
				started = true;
				start = getter();
				if (relative) end = start + end;
			}
			float e = Eased(duration > 0 ? timeInLoop / duration : 1);
			setter(start + (end - start) * e);
		}

		float Eased(float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
				case Ease.OutElastic: return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
				default: return -t * (t - 2);
			}
		}
	}

	/// <summary>Tweens placed on one timeline, all reading their start values when it starts; it
	/// plays linearly.</summary>
	public class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
		float lastAt;

		internal override float Cycle { get { return items.Count == 0 ? 0 : items.Max(i => i.at + i.tween.Full); } }

		public float Duration() { return Cycle; }

		public Sequence Append(Tween t) { return Insert(Cycle, t); }

		public Sequence Join(Tween t) { return Insert(lastAt, t); }

		public Sequence Insert(float atPosition, Tween t)
		{
			DOTween.Own(t);
			items.Add((atPosition, t));
			lastAt = atPosition;
			return this;
		}

		internal override void Apply(float timeInLoop)
		{
			foreach ((float at, Tween t) in items)
				t.Goto(Math.Clamp(timeInLoop - at, 0, t.Full));
		}
	}

	/// <summary>The shortcuts on Transform; each tween targets the transform.</summary>
	public static class ShortcutExtensions
	{
		static Tweener On(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
		{
			return Targeting(target, DOTween.To(getter, setter, end, duration));
		}

		static Tweener Axis(Transform target, Func<float> getter, Action<float> setter, float end, float duration)
		{
			return Targeting(target, DOTween.To(getter, setter, end, duration));
		}

		static Tweener Targeting(Transform target, Tweener t)
		{
			t.target = target;
			return t;
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return On(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return Axis(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return Axis(target, () => target.localPosition.x, x => target.localPosition.x = x, endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Axis(target, () => target.localPosition.y, y => target.localPosition.y = snapping ? (float)Math.Round(y) : y, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return On(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Axis(target, () => target.localScale.y, y => target.localScale.y = y, endValue, duration);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			// The Euler angles are interpolated one component at a time. DOTween's default
			// RotateMode.Fast instead takes the shortest route and never turns more than 360
			// degrees.
			return On(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
		}
	}
}
