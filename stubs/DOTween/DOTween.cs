// Replaces DOTween: the static entry points and the MonoBehaviour that updates every tween from the frame loop.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		internal static List<Tween> active = new List<Tween>();
		static DOTweenComponent updater;

		public static Sequence Sequence() { return Add(new Sequence()); }

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float start = 0;
			return Add(new Tweener { duration = duration, begin = () => start = getter(), apply = t => setter(start + (endValue - start) * t) });
		}

		public static bool IsTweening(object target)
		{
			return active.Any(t => ReferenceEquals(t.target, target));
		}

		internal static T Add<T>(T tween) where T : Tween
		{
			if (updater == null)
			{
				// A new scene has a new updater; the tweens of the scene before went with it.
				active.Clear();
				updater = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
			}
			active.Add(tween);
			return tween;
		}

		internal static void Update(float dt)
		{
			foreach (Tween tween in active.ToList())
			{
				if ((tween.target is Object o && o == null) || tween.Advance(dt) >= 0) active.Remove(tween);
			}
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}
}
