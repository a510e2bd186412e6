// The start: a console program that plays Unity's part for one scene. It builds the objects the
// scene and prefab files would hold (through the scene's HostScene class), feeds the input given
// on the command line, runs frames and prints what a player would see.
//
//   dotnet run --project examples/Host -- <Scene> [key=value ...] [step ...]
//
// Option seed=N seeds Random (0 by default).
//
// Steps: frames:N (N frames of 1/30 s), seconds:S, gui:Label (click a GUI button),
// key:Name (the key, e.g. Escape, goes down for one frame),
// button:ObjectName (click a UI button), mouse:x,y (move), press:x,y, release:x,y,
// touch:x,y / touchmove:x,y / touchend:x,y, print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public const float FrameTime = 1f / 30f;

		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("Scenes: " + string.Join(", ", HostScene.All().Select(s => s.Name)));
				return 1;
			}
			return Run(args) ? 0 : 1;
		}

		/// <summary>Builds the scene named by args[0] and plays the steps; false for an unknown scene.</summary>
		public static bool Run(string[] args)
		{
			HostScene scene = HostScene.All().FirstOrDefault(s => s.Name == args[0]);
			if (scene == null)
			{
				Console.WriteLine("Unknown scene " + args[0]);
				return false;
			}
			Engine.Reset();
			Dictionary<string, string> options = new Dictionary<string, string>();
			foreach (string arg in args.Skip(1).Where(a => a.Contains('=') && !a.Contains(':')))
			{
				options[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
			}
			scene.Options = options;
			// The same seed gives the same run (option seed=N, 0 by default).
			UnityEngine.Random.InitState(int.Parse(scene.Option("seed", "0")));
			scene.Register();
			SceneManager.LoadScene(scene.Name, LoadSceneMode.Single);
			Frames(1);
			foreach (string step in args.Skip(1).Where(a => a.Contains(':') || a == "print"))
			{
				Step(scene, step);
			}
			scene.Print();
			return true;
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.RunFrame(FrameTime);
			}
		}

		static void Step(HostScene scene, string step)
		{
			int colon = step.IndexOf(':');
			string verb = colon < 0 ? step : step.Substring(0, colon);
			string value = colon < 0 ? string.Empty : step.Substring(colon + 1);
			Console.WriteLine("> " + step);
			switch (verb)
			{
				case "frames": Frames(int.Parse(value)); break;
				case "seconds": Frames(Mathf.CeilToInt(float.Parse(value, CultureInfo.InvariantCulture) / FrameTime)); break;
				case "gui": GUI.QueueClick(value); Frames(1); break;
				case "key": Input.SetKeyDown(Enum.Parse<KeyCode>(value)); Frames(1); break;
				case "button": scene.ClickButton(value); Frames(1); break;
				case "mouse": Input.SetMouse(Point(value), Input.GetMouseButton(0)); Frames(1); break;
				case "press": Input.SetMouse(Point(value), true); Frames(1); break;
				case "release": Input.SetMouse(Point(value), false); Frames(1); break;
				case "touch": Touches(value, TouchPhase.Began); break;
				case "touchmove": Touches(value, TouchPhase.Moved); break;
				case "touchend": Touches(value, TouchPhase.Ended); break;
				case "print": scene.Print(); break;
				default: scene.Step(verb, value); break;
			}
		}

		static Vector3 m_lastTouch;

		static void Touches(string value, TouchPhase phase)
		{
			Vector3 point = Point(value);
			Touch touch = new Touch();
			touch.fingerId = 0;
			touch.phase = phase;
			touch.position = point;
			touch.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : (Vector2)(point - m_lastTouch);
			touch.deltaTime = FrameTime;
			m_lastTouch = point;
			Input.SetTouches(touch);
			Frames(1);
			Input.SetTouches();
		}

		public static Vector3 Point(string value)
		{
			float[] xy = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(xy[0], xy[1], 0f);
		}
	}
}
