/*
 * Drives scene loads through the loading screen and checks the steps it passes through in the
 * Blank scene. It also checks that the map scene waits for its worlds, that a second load during
 * one is refused, and that repeated gameplay loads each finish once. AssertInOrder follows the
 * logged order without matching whole lines.
 */
using System.IO;

using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	public class LoadingTests
	{
		/// <summary>
		/// Each part is searched from just past the previous match, so parts must appear in the
		/// given order without overlapping. A missing part fails with its own text.
		/// </summary>
		static void AssertInOrder(string text, params string[] parts)
		{
			int at = 0;
			foreach (string part in parts)
			{
				int found = text.IndexOf(part, at);
				Assert.True(found >= 0, "missing, or out of order: " + part);
				at = found + part.Length;
			}
		}

		[Fact]
		public void LoadLevelPassesTheBlankSceneStepsAndBuildsTheTarget()
		{
			string text = HostRun.Run("LoadingExample", "button:LoadButton", "watch:40");

			AssertInOrder(text, "scene LoadingExample, step -, slider 0, loading True",
				"scene Blank, step eCleanUpPool", "step eUnloadScene > eWaitToUnloadScene", "step eUnloadAssets", "step eCallGC",
				"step ePreloadEvent", "step eLoadScene, slider 0,", "scene LoadingTarget, step eLoadScene, slider 1, loading True",
				"scene load time", "loading False",
				"Active scene: LoadingTarget (TargetCamera, Title)", "Previous scene: LoadingExample");
		}

		/// <summary>
		/// The loader: a start scene holding the services, the Blank scene and a target.
		/// </summary>
		static void StartWithTarget(string target)
		{
			Engine.Reset();
			PlayerPrefs.UseFile(Path.GetTempFileName());
			new Host.BlankScene().Register();
			// The services are built with a null server folder, and the target is a bare object,
			// so only the loader's own work is exercised.
			SceneManager.RegisterScene("Start", () => Host.BlankScene.BuildServices(null));
			SceneManager.RegisterScene(target, () => new GameObject("Target"));
			SceneManager.LoadScene("Start");
			// One frame lets the start scene build before any load is asked for.
			Host.Program.Frames(1);
		}

		[Fact]
		public void MapSceneStaysBehindTheLoaderWhileItsWorldsLoad()
		{
			StartWithTarget(LoadingScreen.CHALLENGE_MODE_MAP_SCENE);
			// While worlds are flagged as loading, the loader stays up even 90 frames after the
			// map scene becomes active. The finally block clears the flag even if an assertion
			// fails, and 20 frames later loading has ended.
			MapLoader.isLoadingWorlds = true;
			try
			{
				LoadingScreen.LoadLevel(LoadingScreen.CHALLENGE_MODE_MAP_SCENE);
				Host.Program.Frames(90);
				Assert.Equal(LoadingScreen.CHALLENGE_MODE_MAP_SCENE, SceneManager.GetActiveScene().name);
				Assert.True(LoadingScreen.isLoading);
			}
			finally
			{
				MapLoader.isLoadingWorlds = false;
			}
			Host.Program.Frames(20);
			Assert.False(LoadingScreen.isLoading);
		}

		[Fact]
		public void ASecondLoadWhileLoadingIsRefused()
		{
			StartWithTarget("First");
			SceneManager.RegisterScene("Second", () => new GameObject("Second"));

			LoadingScreen.LoadLevel("First");
			Host.Program.Frames(5);
			// Asked five frames into the first load, the second is ignored: the first scene ends
			// active and loading finishes.
			LoadingScreen.LoadLevel("Second");
			Host.Program.Frames(60);

			Assert.Equal("First", SceneManager.GetActiveScene().name);
			Assert.False(LoadingScreen.isLoading);
		}

		[Fact]
		public void AGameplayReloadFinishesOnceAndSoDoesTheNextLoad()
		{
			string text = HostRun.Run("LoadingExample", "target=Gameplay", "levelFile=level_test_combo",
				"load:Gameplay", "watch:80", "load:Gameplay", "watch:80", "load:LoadingTarget", "watch:80");

			// Three loads must log the load time exactly three times, the repeated gameplay load
			// included.
			Assert.Equal(3, text.Split("scene load time").Length - 1);
			Assert.Contains("Active scene: LoadingTarget", text);
			Assert.Contains("Previous scene: Gameplay", text);
		}
	}
}
