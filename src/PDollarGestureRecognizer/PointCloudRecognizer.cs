/*
 * Picks the template whose point cloud lies closest to a candidate gesture. Classify asks
 * GreedyCloudMatch for a score per template. GreedyCloudMatch tries several start points and
 * matches in both directions, and CloudDistance does each greedy pairing.
 */
using System;
using UnityEngine;

namespace PDollarGestureRecognizer
{
	public class PointCloudRecognizer
	{
        public static string Classify(Gesture candidate, Gesture[] trainingSet, float detectionThreshold)
		{
			// With an empty trainingSet, min stays at float.MaxValue and the result is "failed".
			float min = float.MaxValue;
			string gestureClass = string.Empty;

            foreach (Gesture template in trainingSet)
			{
                var dist = GreedyCloudMatch(candidate.Points, template.Points);

				if (dist < min)
				{
					min = dist;
					gestureClass = template.Name;
				}
			}

            Debug.Log(min);

            if (min > detectionThreshold)
            {
                gestureClass = "failed";
            }

			return gestureClass;
		}


		private static float GreedyCloudMatch(Point[] points1, Point[] points2)
		{
			int n = points1.Length;   
            float eps = 0.5f;         
            // Start points are spaced about the square root of n apart; for 16 points step is 4,
            // so starts 0, 4, 8 and 12 are tried.
            int step = (int)Math.Floor(Math.Pow(n, 1 - eps));

            float min = float.MaxValue;

            for (int i = 0; i < n; i += step)
			{
				var d1 = CloudDistance(points1, points2, i);   
				var d2 = CloudDistance(points2, points1, i);   
				min = System.Math.Min(min, System.Math.Min(d1, d2));  
			}

			return min;
		}

		private static float CloudDistance(Point[] points1, Point[] points2, int startIndex)
		{
			int n = points1.Length;
			bool[] matched = new bool[n];       
            System.Array.Clear(matched, 0, n);  

			float sum = 0;      
            int i = startIndex;   
            do
			{
				float min = float.MaxValue; 
				int index = -1;         
                for (int j = 0; j < n; j++)   
                {

                    if (!matched[j])
					{
						var d = Geometry.SqrEuclideanDistance(points1[i], points2[j]);   
						if (d < min)
						{
							min = d;                    
                            index = j;                  
                        }
					}
				}

				matched[index] = true;                      
                // Pairings made first weigh most and later ones progressively less; with n 4 and
                // startIndex 2, indices 2, 3, 0, 1 get weights 1, 0.75, 0.5 and 0.25.
                float weight = 1 - ( ( i - startIndex + n) % n ) / ( 1.0f * n );    
                sum += weight * min;                         

                i = (i + 1) % n;
			} while (i != startIndex);                        


			return sum;
		}
	}
}
