// Stand-in for DOTween (DG.Tweening): real tweens advanced each frame by a hidden "[DOTween]" object.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	// The component on "[DOTween]" whose Update advances every tween.
	public class DOTweenComponent : MonoBehaviour
	{
		private void Update()
		{
			DOTween.Advance(Time.deltaTime, Time.unscaledDeltaTime);
		}
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only these five eases exist in this stub; the library defines many more, such as InOutSine
	/// and OutBounce.
	/// </summary>
	public enum Ease { Unset, Linear, OutQuad, OutQuart, OutBack }
	/// <summary>
	/// The library's Incremental loop type is missing here.
	/// </summary>
	public enum LoopType { Restart, Yoyo }
	/// <summary>
	/// The library also has WorldAxisAdd and LocalAxisAdd, which this stub lacks.
	/// </summary>
	public enum RotateMode { Fast, FastBeyond360 }

	public abstract class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal int loops = 1, completedLoops;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool unscaled, started, active = true;
		internal TweenCallback onComplete, onStepComplete;
		internal System.Action startup;            // reads the start value when the tween starts
		internal System.Action<float> apply;       // sets the value for an eased fraction

		// Advances by dt seconds; returns false once the tween is finished or killed.
		internal bool Step(float dt)
		{
			if (!active) return false;
			if (target is Object o && o == null) { active = false; return false; }
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f) return true;
				dt = -delay;
				delay = 0f;
			}
			if (!started) { started = true; if (startup != null) startup(); }
			elapsed += dt;
			while (active)
			{
				if (elapsed < duration - 1e-5f) { Apply(elapsed / duration); return true; }
				elapsed = duration > 0f ? System.Math.Max(elapsed - duration, 0f) : 0f;
				Apply(1f);
				completedLoops++;
				bool last = loops >= 0 && completedLoops >= loops;
				if (last) active = false;
				if (onStepComplete != null) onStepComplete();
				if (last) { if (onComplete != null) onComplete(); return false; }
				if (duration <= 0f) return true;
			}
			return false;
		}

		// Fraction p of the current loop; Yoyo plays odd loops backwards.
		internal void Apply(float p)
		{
			if (apply == null) return;
			if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) p = 1f - p;
			apply(Evaluate(ease, p));
		}

		internal static float Evaluate(Ease e, float t)
		{
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.OutQuart: t -= 1f; return 1f - t * t * t * t;
				case Ease.OutBack: { const float s = 1.70158f; t -= 1f; return t * t * ((s + 1f) * t + s) + 1f; }
				default: return -t * (t - 2f);   // OutQuad, DOTween's default ease
			}
		}

		internal void DoKill(bool complete)
		{
			if (!active) return;
			active = false;
			if (complete)
			{
				if (!started) { started = true; if (startup != null) startup(); }
				if (loops >= 0) { completedLoops = loops - 1; Apply(1f); }
				if (onComplete != null) onComplete();
			}
		}
	}

	public class Tweener : Tween { }

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		private static DOTweenComponent _runner;

		internal static Tweener Add(Tweener t)
		{
			if (_runner == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				_runner = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
			return t;
		}

		internal static void Advance(float dt, float unscaledDt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				bool alive;
				try { alive = t.Step(t.unscaled ? unscaledDt : dt); }
				catch (System.Exception e)
				{
					Debug.LogWarning("[DOTween] tween killed after an error: " + e.Message);
					t.active = false;
					alive = false;
				}
				if (!alive) tweens.Remove(t);
			}
		}

		internal static Tweener Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
			System.Func<T, T, float, T> lerp)
		{
			Tweener t = new Tweener();
			t.target = target;
			t.duration = duration;
			T start = default(T);
			t.startup = () => start = getter();
			t.apply = p => setter(lerp(start, endValue, p));
			return Add(t);
		}

		internal static float LerpF(float a, float b, float p) { return a + (b - a) * p; }

		internal static Vector3 LerpV(Vector3 a, Vector3 b, float p)
		{
			return new Vector3(LerpF(a.x, b.x, p), LerpF(a.y, b.y, p), LerpF(a.z, b.z, p));
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make(null, getter, setter, endValue, duration, LerpF);
		}

		public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
		{
			return Make(null, getter, setter, endValue, duration, (a, b, p) => (long)System.Math.Round(a + (b - a) * (double)p));
		}

		// Virtual tween: calls setter with values from startValue to endValue.
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return Make(null, () => startValue, setter, endValue, duration, LerpF);
		}

		/// <summary>
		/// Here a tween matches only when its target is this exact object; the library's Kill also
		/// matches tweens by an id set with SetId, which this stub does not offer.
		/// </summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (t.active && targetOrId != null && object.ReferenceEquals(t.target, targetOrId))
				{
					t.DoKill(complete);
					tweens.Remove(t);
					n++;
				}
			}
			return n;
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Tweener t = new Tweener();
			t.duration = delay;
			t.unscaled = ignoreTimeScale;
			t.onComplete = callback;
			return DOTween.Add(t);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		/// <summary>
		/// This stub sets the loops even after the tween has started, unlike the library, where
		/// SetLoops then has no effect.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active) return;
			t.DoKill(complete);
			DOTween.tweens.Remove(t);
		}
	}

	public static class ShortcutExtensions
	{
		public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

		/// <summary>
		/// snapping is ignored here and in DOMoveY and DOLocalMoveX; in the library, true rounds
		/// the tweened values to whole numbers.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(target, () => target.position, x => target.position = x, endValue, duration, DOTween.LerpV);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; },
				endValue, duration, DOTween.LerpF);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; },
				endValue, duration, DOTween.LerpF);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOTween.Make(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue),
				duration, DOTween.LerpV);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, () => target.eulerAngles, x => target.rotation = Quaternion.Euler(x), endValue, duration, mode);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, () => target.localEulerAngles, x => target.localRotation = Quaternion.Euler(x), endValue, duration, mode);
		}

		// Euler-angle tween; Fast takes the shortest way on each axis, FastBeyond360 goes exactly to the given angles.
		private static Tweener Rotate(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
		{
			Tweener t = DOTween.Make(target, getter, setter, endValue, duration, DOTween.LerpV);
			if (mode == RotateMode.Fast)
			{
				Vector3 start = Vector3.zero;
				t.startup = () => start = getter();
				t.apply = p => setter(DOTween.LerpV(start, new Vector3(Near(start.x, endValue.x), Near(start.y, endValue.y), Near(start.z, endValue.z)), p));
			}
			return t;
		}

		private static float Near(float from, float to)
		{
			float d = (to - from) % 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			return from + d;
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return DOTween.Make(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, DOTween.LerpF);
		}

		public static Tweener DOFade(this UnityEngine.UI.Image target, float endValue, float duration)
		{
			return DOTween.Make(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, DOTween.LerpF);
		}
	}
}
