// Stand-in for the Unity engine: the host's part, which Unity itself plays in a real build.
// It runs the frame loop, holds keys, registers level builders, sets dataPath and reads the GUI drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static bool inFrame;

		public static void Register(int level, Action build) { Application.builders[level] = build; }
		public static void Hold(KeyCode key) { Input.held.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); }
		public static string DataPath { set { Application.dataPath = value; } }

		/// <summary>The GUI text that the last frame drew, a line each.</summary>
		public static string GuiText { get { return string.Join("\n", GUI.drawn); } }

		/// <summary>One frame: Start, triggers, Update, due invokes, OnGUI, then a pending level load.</summary>
		public static void Frame(float deltaTime)
		{
			inFrame = true;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour m in Live().OfType<MonoBehaviour>().Where(m => !m.started))
			{
				if (!Running(m)) continue;
				m.started = true;
				Messages.Call(m, "Start");
			}
			Physics.Step();
			foreach (Behaviour b in Live())
			{
				if (!Running(b)) continue;
				if (b is MonoBehaviour m) { if (m.started) Messages.Call(m, "Update"); }
				else b.EngineUpdate();
			}
			foreach (MonoBehaviour m in GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
			{
				if (!m.destroyed) m.RunInvokes();
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour m in Live().OfType<MonoBehaviour>()) if (Running(m)) Messages.Call(m, "OnGUI");
			inFrame = false;
			Input.heldBefore = new HashSet<KeyCode>(Input.held);
			int level = Application.pendingLevel;
			Application.pendingLevel = -1;
			if (level >= 0) Application.Load(level);
		}

		static List<Behaviour> Live()
		{
			return GameObject.all.SelectMany(g => g.components).OfType<Behaviour>().Where(Running).ToList();
		}

		static bool Running(Behaviour b) { return b.onEnableCalled && !b.destroyed; }
	}

	/// <summary>Finds a message by name, private ones and those of a base class included, with or without its parameter.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> found = new Dictionary<(Type, string, bool), MethodInfo>();

		static MethodInfo Find(Type type, string name, bool withArgument)
		{
			if (found.TryGetValue((type, name, withArgument), out MethodInfo cached)) return cached;
			MethodInfo method = null;
			for (Type t = type; t != null && method == null; t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
				method = candidates.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
			}
			return found[(type, name, withArgument)] = method;
		}

		internal static void Call(Behaviour target, string name, object argument = null)
		{
			if (!(target is MonoBehaviour)) return;
			MethodInfo method = Find(target.GetType(), name, argument != null);
			if (method == null) return;
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = null;
			if (parameters.Length == 1)
			{
				Type wanted = parameters[0].ParameterType;
				arguments = new[] { argument is IConvertible && !wanted.IsInstanceOfType(argument) ? Convert.ChangeType(argument, wanted, CultureInfo.InvariantCulture) : argument };
			}
			try
			{
				method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
