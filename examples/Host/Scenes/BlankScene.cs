// The Blank scene the loading screen passes through, holding its script; and what the scenes of
// the loading, level data and hearts runs share: the loading screen prefab, the services object
// and serialized field values.
using System.IO;

using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public class BlankScene : HostScene
	{
		public override string Name { get { return "Blank"; } }

		public override void Register()
		{
			base.Register();
			RegisterLoadingScreen();
		}

		protected override void Build()
		{
			new GameObject("BlankScene").AddComponent<BlankSceneController>();
		}

		/// <summary>
		/// The loader prefab at Resources "Loading/LoadingScreen": the UI blocker, the transition
		/// popup (hidden until shown) and the progress slider.
		/// </summary>
		public static void RegisterLoadingScreen()
		{
			GameObject prefab = GameObject.CreatePrefab("LoadingScreen");
			GameObject transition = Child(prefab, "Transition");
			transition.AddComponent<Animator>();
			AnimatorPopup popup = transition.AddComponent<AnimatorPopup>();
			transition.SetActive(false);
			Slider slider = Child(prefab, "Progress").AddComponent<Slider>();
			LoadingScreenLoader loader = prefab.AddComponent<LoadingScreenLoader>();
			Set(loader, "popup", popup);
			Set(loader, "uiBlocker", prefab.AddComponent<GraphicRaycaster>());
			Set(loader, "m_slider", slider);
			Resources.Register("Loading/LoadingScreen", prefab);
		}

		/// <summary>
		/// The object that holds the services and lives on across scenes: the service loader,
		/// analytics, the scene service, and the server stand-in pointed at a folder (none when
		/// the folder is null).
		/// </summary>
		public static GameObject BuildServices(string serverFolder)
		{
			GameObject services = new GameObject("Services");
			services.AddComponent<PacManServiceLoader>();
			services.AddComponent<PacManAnalyticsService>();
			services.AddComponent<SceneManagerService>();
			if (serverFolder != null)
			{
				services.AddComponent<GameServerService>().folder = serverFolder;
			}
			return services;
		}

		/// <summary>
		/// A folder standing for the server, filled with the given files (name, text pairs).
		/// </summary>
		public static string ServerFolder(string name, params string[] files)
		{
			string folder = Path.Combine(Path.GetTempPath(), name);
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
			Directory.CreateDirectory(folder);
			for (int i = 0; i < files.Length; i += 2)
			{
				File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
			}
			return folder;
		}

		public static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}
	}
}
