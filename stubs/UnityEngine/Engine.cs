// Stand-in for the Unity engine: time, input, screen, log, GUI, saved settings, levels and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Space, A, D, S, W, X, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 800 by 600 in this stub, unlike Unity, where width and height give
		/// the size of the current window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public static class GUI
	{
		internal static List<string> drawn = new List<string>();

		/// <summary>
		/// Box and Label only record their text here and ignore position and style, whereas Unity
		/// draws them on the screen.
		/// </summary>
		public static void Box(Rect position, string text) { drawn.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }
	}

	/// <summary>Saved settings, kept per program in a file under the user's local application data.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
			"UnityStandIn", AppDomain.CurrentDomain.FriendlyName + ".prefs");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(file)
						? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		internal static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		internal static int pendingLevel = -1;

		public static int loadedLevel { get; private set; }
		public static string dataPath { get; internal set; } = Directory.GetCurrentDirectory();

		/// <summary>Inside a frame the load waits for the frame's end, as in Unity.</summary>
		public static void LoadLevel(int index)
		{
			if (EngineHost.inFrame) pendingLevel = index;
			else Load(index);
		}

		internal static void Load(int index)
		{
			if (!builders.TryGetValue(index, out Action build))
			{
				Debug.Log("Level " + index + " couldn't be loaded: no builder is registered for it.");
				return;
			}
			foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(g);
			Physics.touching.Clear();
			loadedLevel = index;
			build();
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Reads the files under dataPath/Resources/path as TextAssets.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(Application.dataPath, "Resources", path);
			if (!Directory.Exists(folder)) return new Object[0];
			// systemTypeInstance is ignored in this stub and every file becomes a TextAsset,
			// whereas Unity returns only the assets of the given type.
			return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => new TextAsset { name = Path.GetFileNameWithoutExtension(f), text = File.ReadAllText(f) }).ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
