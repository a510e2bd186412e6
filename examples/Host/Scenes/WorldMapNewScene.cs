// The world map: WorldMapInitializer with the map (its segment database and level database),
// the map camera, the map input and the heart timer, as the map scene holds them. Drag and flick
// with press/mouse/release or touch/touchmove/touchend; step "config:N" makes the server's
// config update with N worlds (the normal map reloads itself through the loading screen).
// Option worlds=N: the worlds in the server's config at the start (default 14).
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using UnityEngine;

using QuameVio.BubbleShooter;
using QuameVio.PacPop;
using QuameVio.ServerService;
using Utils;

namespace Host
{
	public class WorldMapNewScene : HostScene
	{
		public override string Name { get { return "WorldMapNew"; } }

		protected virtual bool challenge { get { return false; } }

		public override void Register()
		{
			base.Register();
			new BlankScene().Register();
		}

		static string ServerConfig(int worlds)
		{
			return "{\"NumberOfWorlds\": " + worlds + "}";
		}

		protected override void Build()
		{
			// The services the title screen started; they live on when the map reloads.
			if (!MBSingleton<BaseServiceLoader>.Exists)
			{
				BlankScene.BuildServices(BlankScene.ServerFolder("worldmap-server", "GameConfigDefault.json", ServerConfig(int.Parse(Option("worlds", "14")))));
			}

			// Segment prefabs: one per world that has its own art, and the generic one (-1).
			Dictionary<int, GameObject> segments = new Dictionary<int, GameObject>();
			foreach (int world in challenge ? new[] { -1 } : new[] { -1, 0, 1, 2 })
			{
				GameObject prefab = GameObject.CreatePrefab(world < 0 ? "World_Generic" : "World_" + (world + 1));
				prefab.AddComponent<WorldMapSegment>();
				segments[world] = prefab;
			}
			WorldMapSegmentDatabase segmentDatabase = ScriptableObject.CreateInstance<WorldMapSegmentDatabase>();
			Set(segmentDatabase, "m_worldMapSegmentPrefabs", segments);

			LocalLevelDatabase levelDatabase = ScriptableObject.CreateInstance<LocalLevelDatabase>();
			Set(levelDatabase, "m_levelCount", 280);
			Set(levelDatabase, "worldSettings", Enumerable.Range(1, 14).Select(i =>
				new LocalLevelDatabase.WorldSettings() { musicName = "World_" + i + ".mp3", backgroundName = "PacMan_BKG_World" + i + ".png" }).ToList());

			GameObject cameraObject = new GameObject("MapCamera");
			cameraObject.SetActive(false);
			Camera camera = cameraObject.AddComponent<Camera>();
			MapCamera mapCamera = challenge ? cameraObject.AddComponent<ChallengeModeMapCamera>() : cameraObject.AddComponent<MapCamera>();
			Set(mapCamera, "m_camera", camera);
			Set(mapCamera, "m_mapWidth", 6.4f);
			cameraObject.SetActive(true);

			GameObject map = new GameObject("WorldMap");
			map.SetActive(false);
			BaseWorldMap worldMap = map.AddComponent<BaseWorldMap>();
			Set(worldMap, "m_segmentDatabase", segmentDatabase);
			Set(worldMap, "m_localLevelDatabase", levelDatabase);
			Set(worldMap, "m_isChallengeMap", challenge);
			Set(worldMap, "m_mapCamera", mapCamera);
			WorldMapInitializer initializer = map.AddComponent<WorldMapInitializer>();
			initializer.worldmap = worldMap;
			Set(initializer, "m_currentMapType", challenge ? WorldMapInitializer.MapType.Challenge : WorldMapInitializer.MapType.Normal);
			map.SetActive(true);

			GameObject input = new GameObject("WorldMapInput");
			input.SetActive(false);
			Set(input.AddComponent<WorldMapInput>(), "m_mapCameraScript", mapCamera);
			input.SetActive(true);

			if (!challenge)
			{
				SaveService saveService = new GameObject("SaveService").AddComponent<SaveService>();
				new GameObject("HeartTimer").AddComponent<HeartReplenishTimer>().saveService = saveService;
			}
		}

		public override void Step(string verb, string value)
		{
			if (verb != "config")
			{
				base.Step(verb, value);
				return;
			}
			// The server sends a new game config with this many worlds.
			GameServerService server = UnityEngine.Object.FindObjectOfType<GameServerService>();
			File.WriteAllText(Path.Combine(server.folder, "GameConfigDefault.json"), ServerConfig(int.Parse(value)));
			server.FetchGameConfig();
			Program.Frames(1);
		}

		public override void Print()
		{
			MapCamera mapCamera = UnityEngine.Object.FindObjectOfType<MapCamera>();
			Console.WriteLine("[camera] y=" + mapCamera.transform.position.y.ToString("0.###") + " momentum=" + mapCamera.momentumSpeed.ToString("0.###")
				+ " orthoSize=" + mapCamera.GetCamera.orthographicSize.ToString("0.###") + " canMove=" + mapCamera.CanMove);
			Console.WriteLine("[map] loading=" + MapLoader.isLoadingWorlds + " segments: "
				+ string.Join(", ", UnityEngine.Object.FindObjectsOfType<WorldMapSegment>().Select(s => s.gameObject.name + "@" + s.transform.position.y)));
			HeartReplenishTimer heartTimer = UnityEngine.Object.FindObjectOfType<HeartReplenishTimer>();
			if (heartTimer != null)
			{
				Console.WriteLine("[hearts] " + heartTimer.playerData.life + " next in " + heartTimer.timeLeftInSecs + " s");
			}
			base.Print();
		}
	}
}
