// Stand-in for the Unity engine's host: its loop, clock, keyboard, screen, quality settings and
// player. A host builds a scene with new GameObject(name) and AddComponent, then calls
// Engine.Load once and Engine.Frame for each frame; Input.Press and Input.Release hand it keys.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private static readonly List<(Component owner, IEnumerator routine)> routines = new List<(Component, IEnumerator)>();

		private static float fixedDue;

		/// <summary>Empties the scene, to build another.</summary>
		public static void NewScene()
		{
			GameObject.scene.Clear();
			routines.Clear();
			fixedDue = 0f;
			Input.Clear();
		}

		/// <summary>Loads the scene: each component's Awake.</summary>
		public static void Load()
		{
			Send(Live(), "Awake");
		}

		/// <summary>
		/// One frame: Start for what has not started (a coroutine when it returns IEnumerator), FixedUpdate at
		/// each fixed step that falls in the frame, Update, then the coroutines that yielded in earlier frames.
		/// </summary>
		public static void Frame()
		{
			List<(Component, IEnumerator)> started = new List<(Component, IEnumerator)>();
			foreach (Component component in Live().Where(c => !c.started))
			{
				component.started = true;
				if (Send(component, "Start") is IEnumerator routine && routine.MoveNext())
				{
					started.Add((component, routine));
				}
			}
			for (fixedDue += Time.deltaTime; fixedDue >= Time.fixedDeltaTime; fixedDue -= Time.fixedDeltaTime)
			{
				Send(Live(), "FixedUpdate");
			}
			Send(Live(), "Update");
			routines.RemoveAll(r => !r.owner || !r.routine.MoveNext());
			routines.AddRange(started);
			Input.Clear();
		}

		private static Component[] Live() => GameObject.scene.SelectMany(o => o.components).ToArray();

		private static void Send(Component[] components, string message)
		{
			foreach (Component component in components)
			{
				Send(component, message);
			}
		}

		/// <summary>Calls the component's method of that name, if it has one and is still in the scene.</summary>
		private static object Send(Component component, string message)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes);
			return component && method != null ? method.Invoke(component, null) : null;
		}
	}

	/// <summary>A steady frame time, one fixed step a frame.</summary>
	public static class Time
	{
		public static float deltaTime => 0.02f;

		public static float fixedDeltaTime => 0.02f;
	}

	public static class Input
	{
		private static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

		/// <summary>The key goes down in the next frame.</summary>
		public static void Press(string key) => down.Add(key);

		/// <summary>The key comes up in the next frame.</summary>
		public static void Release(string key) => up.Add(key);

		public static bool GetKeyDown(string name) => down.Contains(name);

		public static bool GetKeyUp(string name) => up.Contains(name);

		internal static void Clear()
		{
			down.Clear();
			up.Clear();
		}
	}

	public static class Screen
	{
		public static bool fullScreen;
	}

	public enum QualityLevel
	{
		Fastest,
		Good,
		Fantastic
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public enum RuntimePlatform
	{
		WindowsPlayer,
		OSXWebPlayer,
		WindowsWebPlayer
	}

	/// <summary>The player; a web player here is served from no page, so it has no file name and no address.</summary>
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

		public static string srcValue => "";

		public static string absoluteURL => "";

		/// <summary>Stands in for the page's script: prints what it is given.</summary>
		public static void ExternalEval(string script) => System.Console.WriteLine("ExternalEval: " + script);
	}
}
