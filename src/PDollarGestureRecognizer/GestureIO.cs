using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace PDollarGestureRecognizer
{
	/// <summary>
	/// Reads and writes a gesture as XML: a Gesture element with its Name, holding one Point element
	/// (X, Y, StrokeID) per raw point.
	/// </summary>
	public class GestureIO
	{
		public static Gesture ReadGesture(string xml)
		{
			XElement root = XElement.Parse(xml);
			List<Point> points = new List<Point>();
			foreach (XElement p in root.Elements("Point"))
			{
				points.Add(new Point(float.Parse((string)p.Attribute("X"), CultureInfo.InvariantCulture),
					float.Parse((string)p.Attribute("Y"), CultureInfo.InvariantCulture), (int)p.Attribute("StrokeID")));
			}
			return new Gesture(points.ToArray(), (string)root.Attribute("Name"));
		}

		public static void WriteGesture(Point[] points, string gestureName, string fileName)
		{
			XElement root = new XElement("Gesture", new XAttribute("Name", gestureName));
			foreach (Point p in points)
			{
				root.Add(new XElement("Point", new XAttribute("X", p.X.ToString(CultureInfo.InvariantCulture)),
					new XAttribute("Y", p.Y.ToString(CultureInfo.InvariantCulture)), new XAttribute("StrokeID", p.StrokeID)));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			root.Save(fileName);
		}
	}
}
