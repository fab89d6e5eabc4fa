// Replaces DOTween: the shortcut tweens on engine components, and paths.
using System;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum PathType { Linear, CatmullRom }

	/// <summary>
	/// Only Full3D here; DOTween's PathMode also has Ignore, TopDown2D and Sidescroller2D.
	/// </summary>
	public enum PathMode { Full3D }

	public static class ShortcutExtensions
	{
		static Tweener Make(object target, float duration, Action begin, Action<float> apply)
		{
			return DOTween.Add(new Tweener { target = target, duration = duration, begin = begin, apply = apply });
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			return Make(target, duration, () => start = target.position, t => target.position = Vector3.Lerp(start, endValue, t));
		}

		/// <summary>Turns the shortest way to the given euler angles.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Quaternion start = Quaternion.identity, end = Quaternion.Euler(endValue);
			return Make(target, duration, () => start = target.rotation, t =>
			{
				float sign = start.x * end.x + start.y * end.y + start.z * end.z + start.w * end.w < 0 ? -1 : 1;
				var q = new Quaternion(start.x + (sign * end.x - start.x) * t, start.y + (sign * end.y - start.y) * t,
					start.z + (sign * end.z - start.z) * t, start.w + (sign * end.w - start.w) * t);
				float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
				target.rotation = new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
			});
		}

		/// <summary>From the current position through the given points, ending exactly on the last one.</summary>
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
			PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			Path route = null;
			// pathMode, resolution and gizmoColor are never read in this stub; in DOTween
			// resolution sets how finely a curved path is divided and gizmoColor colours the path
			// drawn in the editor.
			return Make(target, duration, () =>
			{
				var points = new Vector3[path.Length + 1];
				points[0] = target.position;
				path.CopyTo(points, 1);
				route = new Path(new PathOptions { type = pathType }, points);
			}, t => target.position = route.Point(t));
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return Fade(target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Fade(target, () => target.color, c => target.color = c, endValue, duration);
		}

		static Tweener Fade(object target, Func<Color> get, Action<Color> set, float endValue, float duration)
		{
			float start = 0;
			return Make(target, duration, () => start = get().a, t =>
			{
				Color c = get();
				set(new Color(c.r, c.g, c.b, start + (endValue - start) * t));
			});
		}

		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			Color s = Color.white;
			return Make(target, duration, () => s = target.color, t => target.color = new Color(s.r + (endValue.r - s.r) * t,
				s.g + (endValue.g - s.g) * t, s.b + (endValue.b - s.b) * t, s.a + (endValue.a - s.a) * t));
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			Vector2 start = new Vector2();
			return Make(target, duration, () => start = target.anchoredPosition, t => target.anchoredPosition = start + (endValue - start) * t);
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct PathOptions
	{
		public PathType type;
	}
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	/// <summary>A route through points: straight lines at an even speed, or a Catmull-Rom curve a segment per equal time.</summary>
	public class Path
	{
		readonly PathOptions options;
		readonly Vector3[] points;
		readonly float total;

		public Path(PathOptions options, Vector3[] points)
		{
			this.options = options;
			this.points = points;
			for (int i = 0; i + 1 < points.Length; i++) total += Vector3.Distance(points[i], points[i + 1]);
		}

		public Vector3 Point(float t)
		{
			int last = points.Length - 1;
			if (t >= 1 || last == 0) return points[last];
			if (options.type == PathType.CatmullRom)
			{
				float s = t * last;
				int i = (int)s;
				float u = s - i;
				Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, last)];
				return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
			}
			float left = t * total;
			for (int i = 0; i < last; i++)
			{
				float length = Vector3.Distance(points[i], points[i + 1]);
				if (left <= length && length > 0) return Vector3.Lerp(points[i], points[i + 1], left / length);
				left -= length;
			}
			return points[last];
		}
	}
}
