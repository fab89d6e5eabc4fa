using UnityEngine;

namespace PDollarGestureRecognizer
{
	public class Point
	{
		public float X;
		public float Y;
		/// <summary>
		/// GestureReader always sets this to 1.
		/// </summary>
		public int StrokeID;       // stroke ID to which this point belongs (1,2,...)

		public Point(float x, float y, int strokeId)
		{
			X = x;
			Y = y;
			StrokeID = strokeId;
		}
	}
}
