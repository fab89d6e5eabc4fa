using System;
using System.Collections.Generic;

namespace PDollarGestureRecognizer
{
	/// <summary>
	/// A named point cloud. Points is the normalised copy that the recogniser compares: scaled alike
	/// in x and y so that the larger side is 1, resampled to SamplingResolution points evenly spaced
	/// along the strokes, and moved so that their centroid is at the origin.
	/// </summary>
	public class Gesture
	{
		public Point[] Points = null;
		public string Name = "";
		private const int SamplingResolution = 32;

		public Gesture(Point[] points, string gestureName = "")
		{
			Name = gestureName;
			Points = Translate(Resample(Scale(points), SamplingResolution));
		}

		private static Point[] Scale(Point[] points)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (Point p in points)
			{
				minX = Math.Min(minX, p.X);
				minY = Math.Min(minY, p.Y);
				maxX = Math.Max(maxX, p.X);
				maxY = Math.Max(maxY, p.Y);
			}
			// A stroke that never moves keeps its size instead of dividing by zero.
			float size = Math.Max(Math.Max(maxX - minX, maxY - minY), float.Epsilon);
			Point[] scaled = new Point[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				scaled[i] = new Point((points[i].X - minX) / size, (points[i].Y - minY) / size, points[i].StrokeID);
			}
			return scaled;
		}

		private static Point[] Translate(Point[] points)
		{
			float cx = 0, cy = 0;
			foreach (Point p in points)
			{
				cx += p.X / points.Length;
				cy += p.Y / points.Length;
			}
			Point[] moved = new Point[points.Length];
			for (int i = 0; i < points.Length; i++)
			{
				moved[i] = new Point(points[i].X - cx, points[i].Y - cy, points[i].StrokeID);
			}
			return moved;
		}

		/// <summary>
		/// Walks the strokes and drops a point every pathLength / (n - 1); the jump between two strokes
		/// is not part of the path.
		/// </summary>
		private static Point[] Resample(Point[] points, int n)
		{
			float interval = PathLength(points) / (n - 1);
			float walked = 0;
			List<Point> source = new List<Point>(points);
			List<Point> sampled = new List<Point> { source[0] };
			for (int i = 1; i < source.Count && interval > 0; i++)
			{
				if (source[i].StrokeID != source[i - 1].StrokeID)
				{
					continue;
				}
				float d = Geometry.EuclideanDistance(source[i - 1], source[i]);
				if (walked + d >= interval && d > 0)
				{
					float t = (interval - walked) / d;
					Point q = new Point(source[i - 1].X + t * (source[i].X - source[i - 1].X),
						source[i - 1].Y + t * (source[i].Y - source[i - 1].Y), source[i].StrokeID);
					sampled.Add(q);
					source.Insert(i, q);
					walked = 0;
				}
				else
				{
					walked += d;
				}
			}
			// Rounding can leave the last point out; the stroke's end fills the remaining places.
			while (sampled.Count < n)
			{
				sampled.Add(source[source.Count - 1]);
			}
			return sampled.GetRange(0, n).ToArray();
		}

		private static float PathLength(Point[] points)
		{
			float length = 0;
			for (int i = 1; i < points.Length; i++)
			{
				if (points[i].StrokeID == points[i - 1].StrokeID)
				{
					length += Geometry.EuclideanDistance(points[i - 1], points[i]);
				}
			}
			return length;
		}
	}
}
