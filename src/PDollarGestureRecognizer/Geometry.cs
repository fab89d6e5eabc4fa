/*
 * Distance helpers for recognizer points; the squared form skips the square root, which is enough
 * when distances are only compared or summed, as in CloudDistance.
 */
using System;
using UnityEngine;


namespace PDollarGestureRecognizer
{
	
	public class Geometry
	{
		
        /// <summary>
        /// Squared euclidean distance
        /// </summary>
		public static float SqrEuclideanDistance(Point a, Point b)
		{

			return ( a.X - b.X ) * ( a.X - b.X ) + ( a.Y - b.Y ) * ( a.Y - b.Y );
		}

        /// <summary>
        /// Euclidean distance
        /// </summary>
        public static float EuclideanDistance(Point a, Point b)
		{

			return (float) System.Math.Sqrt( SqrEuclideanDistance(a, b) );
		}
	}
}
