// Replaces DOTween: tweens, sequences and their settings.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutQuad, InOutSine, OutCirc, InOutExpo }

	public class Tween
	{
		internal object target;
		internal float duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal Action begin;
		internal Action<float> apply;
		bool begun;

		/// <summary>Plays dt seconds; returns the time left over once the tween has finished, or -1 while it runs.
		/// The start value is taken when the tween begins to play.</summary>
		internal virtual float Advance(float dt)
		{
			if (!begun)
			{
				begun = true;
				if (begin != null) begin();
			}
			elapsed += dt;
			if (elapsed < duration)
			{
				if (apply != null) apply(Eased(elapsed / duration));
				return -1;
			}
			if (apply != null) apply(1);
			if (onComplete != null) onComplete();
			return elapsed - duration;
		}

		float Eased(float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InOutSine: return (float)(1 - Math.Cos(Math.PI * t)) / 2;
				case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
				case Ease.InOutExpo: return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
				default: return 1 - (1 - t) * (1 - t);
			}
		}
	}

	public class Tweener : Tween { }

	/// <summary>Plays its steps one after another.</summary>
	public sealed class Sequence : Tween
	{
		readonly List<Tween> steps = new List<Tween>();
		int current;

		public Sequence Append(Tween tween)
		{
			DOTween.active.Remove(tween);
			steps.Add(tween);
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			steps.Add(new Tween { duration = interval });
			return this;
		}

		public Sequence PrependInterval(float interval)
		{
			steps.Insert(0, new Tween { duration = interval });
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			steps.Add(new Tween { begin = () => callback() });
			return this;
		}

		/// <summary>
		/// A sequence's own ease is never applied here, so SetEase on a Sequence does nothing in
		/// this stub, while DOTween eases the whole sequence.
		/// </summary>
		internal override float Advance(float dt)
		{
			for (; current < steps.Count; current++)
			{
				dt = steps[current].Advance(dt);
				if (dt < 0) return -1;
			}
			if (onComplete != null) onComplete();
			return dt;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T tween, Ease ease) where T : Tween
		{
			tween.ease = ease;
			return tween;
		}

		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
		{
			tween.onComplete = action;
			return tween;
		}
	}
}
