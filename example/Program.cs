// The host's part: builds level 1, runs the engine stand-in's frame loop and plays typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One fixed frame step; Run turns seconds into a count of frames of this length.
	/// </summary>
	public const float Delta = 1 / 30f;

	/// <summary>src/, where the scripts' Resources are.</summary>
	public static string SrcPath { get { return Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src")); } }

	/// <summary>
	/// What Report printed last, so it writes only changes; shownHealth starts at 1, so full health
	/// is never printed at start.
	/// </summary>
	static string shownGui = "";
	static int shownLevel;
	static float shownHealth = 1;

	public static void Main()
	{
		EngineHost.DataPath = SrcPath;
		EngineHost.Register(1, Level1.Build);
		Application.LoadLevel(1);
		Report();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A quoted word may hold spaces: send "Main Camera" createTemplate box
			string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
			if (words.Length == 0) continue;
			try
			{
				Play(words);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("Cannot read \"" + line + "\": " + e.Message);
			}
		}
	}

	static void Play(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "key":
				// Key names ignore case: key space 0.5 holds Space for 15 frames, then lets go.
				var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
				EngineHost.Hold(key);
				Run(words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : Delta);
				EngineHost.Release(key);
				break;
			case "stroke":
				// Each word after stroke is one x,y point of a single list: stroke 0,0 1,1 gives
				// two points.
				List<Vector2> points = words.Skip(1).Select(p => p.Split(','))
					.Select(p => new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture))).ToList();
				Camera.main.GetComponent<GestureReader>().readGesture(points);
				Run(Delta);
				break;
			case "send":
				// ToList copies the matches first, so handlers that make or destroy objects do not
				// change what is being walked; every object of that name gets the message.
				foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == words[1]).ToList())
				{
					t.gameObject.SendMessage(words[2], words.Length > 3 ? words[3] : null);
				}
				Run(Delta);
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	static void Run(float seconds)
	{
		// At least one frame: 1 second gives 30 frames, while 0.01 seconds rounds to 0 and still
		// gives 1.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Delta)); i++)
		{
			EngineHost.Frame(Delta);
			Report();
		}
	}

	static void Report()
	{
		if (Application.loadedLevel != shownLevel)
		{
			shownLevel = Application.loadedLevel;
			Console.WriteLine("Loaded level " + shownLevel);
		}
		if (EngineHost.GuiText != shownGui)
		{
			shownGui = EngineHost.GuiText;
			if (shownGui != "") Console.WriteLine("[GUI] " + shownGui.Replace("\n", " | "));
		}
		// The health screen's fill, as HealthScreen scales it.
		GameObject fill = GameObject.Find("HealthFill");
		if (fill != null && fill.transform.localScale.y != shownHealth)
		{
			shownHealth = fill.transform.localScale.y;
			Console.WriteLine("[health] " + shownHealth.ToString(CultureInfo.InvariantCulture));
		}
	}

	/// <summary>Sets a serialized field, private ones and those of a base class included, as the editor does.</summary>
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			// DeclaredOnly with the walk up BaseType finds private fields of base classes, which
			// GetField on the derived type does not return; the most derived match wins.
			var f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
		throw new ArgumentException("No field " + field + " on " + target.GetType().Name);
	}
}
