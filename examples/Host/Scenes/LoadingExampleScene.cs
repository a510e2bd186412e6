// A test screen for the loading screen: its "LoadButton" calls LoadingScreen.LoadLevel(target)
// (option target=Scene, default LoadingTarget, a small scene of this run; any host scene name
// works). Step watch:N runs N frames and prints the loader's state each time it changes; step
// load:Scene calls LoadingScreen.LoadLevel(Scene) from whatever scene is showing.
using System;
using System.Linq;
using System.Reflection;

using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	public class LoadingExampleScene : HostScene
	{
		public override string Name { get { return "LoadingExample"; } }

		string Target { get { return Option("target", "LoadingTarget"); } }

		public override void Register()
		{
			base.Register();
			new BlankScene().Register();
			SceneManager.RegisterScene("LoadingTarget", BuildTarget);
			foreach (HostScene scene in All().Where(s => s.Name == Target && s.Name != Name))
			{
				scene.Options = Options;
				scene.Register();
			}
		}

		protected override void Build()
		{
			BlankScene.BuildServices(null);
			new GameObject("LoadButton").AddComponent<Button>().onClick.AddListener(() => LoadingScreen.LoadLevel(Target));
		}

		static void BuildTarget()
		{
			new GameObject("TargetCamera").AddComponent<Camera>();
			new GameObject("Title").AddComponent<Text>().text = "Target scene";
		}

		public override void Step(string verb, string value)
		{
			if (verb == "load")
			{
				// What a button of whatever scene is showing would call.
				LoadingScreen.LoadLevel(value);
				return;
			}
			if (verb != "watch")
			{
				base.Step(verb, value);
				return;
			}
			string last = null;
			int lastStep = StepCounter();
			for (int frame = 1; frame <= int.Parse(value); frame++)
			{
				Program.Frames(1);
				string state = State(lastStep);
				lastStep = StepCounter();
				if (state != last)
				{
					Console.WriteLine("frame " + frame + ": " + state);
					last = state;
				}
			}
		}

		static int StepCounter()
		{
			return (int)typeof(LoadingScreenLoader).GetField("m_frameCounter", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		}

		/// <summary>
		/// The active scene, the blank scene's steps taken since the last frame (the step counter
		/// only moves one at a time), the slider and whether the loader is loading.
		/// </summary>
		static string State(int lastStep)
		{
			LoadingScreenLoader loader = UnityEngine.Object.FindObjectOfType<LoadingScreenLoader>();
			if (loader == null)
			{
				return "scene " + SceneManager.GetActiveScene().name + ", no loader";
			}
			Type steps = typeof(LoadingScreenLoader).GetNestedType("ELoadingSteps", BindingFlags.NonPublic);
			int counter = StepCounter();
			string taken = counter > lastStep
				? string.Join(" > ", Enumerable.Range(lastStep + 1, counter - lastStep).Select(n => Enum.GetName(steps, n)))
				: (Enum.IsDefined(steps, counter) ? Enum.GetName(steps, counter) : "-");
			Slider slider = loader.GetComponentInChildren<Slider>();
			return "scene " + SceneManager.GetActiveScene().name
				+ ", step " + taken
				+ ", slider " + slider.value.ToString("0.##")
				+ ", loading " + loader.isLoading;
		}

		public override void Print()
		{
			Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name
				+ " (" + string.Join(", ", SceneManager.GetActiveScene().GetRootGameObjects().Select(o => o.name)) + ")");
			SceneManagerService sceneService = UnityEngine.Object.FindObjectOfType<SceneManagerService>();
			Console.WriteLine("Previous scene: " + (sceneService != null ? sceneService.PreviousSceneName : "-"));
			base.Print();
		}
	}
}
