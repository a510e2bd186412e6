/*
 * Runs the world map scenes through HostRun and checks MapCamera. A drag follows the finger, a
 * flick leaves momentum that decays to zero, and a pause before release leaves none. The camera is
 * clamped at the bottom of the map and at the last world for several world counts. The challenge
 * map never moves, and a config update reloads only the normal map. Run plays the given steps and
 * returns the scene's camera.
 */
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

using QuameVio.BubbleShooter;
using QuameVio.PacPop;

namespace Game.Tests
{
	public class WorldMapTests
	{
		// 1920 px high screen, 6.4 wide map on 1080 px: half height 5.689, so 1 px is 2 * 5.689 / 1920 world units.
		const float UNITS_PER_PIXEL = 2f * 6.4f * 0.5f * 1920f / 1080f / 1920f;

		static MapCamera Run(params string[] args)
		{
			HostRun.Run(args);
			return UnityEngine.Object.FindObjectOfType<MapCamera>();
		}

		[Fact]
		public void DragMovesTheCameraWithTheFinger()
		{
			// A 200 px drag works out to 200 × 6.4 / 1080 × 1.2, about 1.422 world units of camera
			// rise.
			MapCamera mapCamera = Run("WorldMapNew", "press:540,1200", "mouse:540,1000", "frames:20");

			// The default config gives 14 segments, and loading must be finished before the
			// position is read.
			Assert.Equal(14, UnityEngine.Object.FindObjectsOfType<WorldMapSegment>().Length);
			Assert.False(MapLoader.isLoadingWorlds);
			// Finger 200 px down: the camera goes up 200 px of world at 1.2 scrolling speed.
			Assert.Equal(200f * UNITS_PER_PIXEL * 1.2f, mapCamera.transform.position.y, 3);
			Assert.Equal(0f, mapCamera.momentumSpeed);
		}

		[Fact]
		public void FlickLeavesMomentumThatFades()
		{
			// The finger is still moving when it lifts, which is what leaves momentum.
			MapCamera mapCamera = Run("WorldMapNew", "press:540,1200", "mouse:540,1000", "mouse:540,800", "release:540,800");
			float releasedAt = mapCamera.transform.position.y;
			float speed = mapCamera.momentumSpeed;
			Assert.True(speed > 0f);

			// Three frames on, the camera has kept rising but more slowly.
			Host.Program.Frames(3);
			Assert.True(mapCamera.transform.position.y > releasedAt);
			Assert.True(mapCamera.momentumSpeed < speed);

			// Ninety frames are enough for the momentum to die out, and five more frames must not
			// move the camera.
			Host.Program.Frames(90);
			float stoppedAt = mapCamera.transform.position.y;
			Host.Program.Frames(5);
			Assert.Equal(0f, mapCamera.momentumSpeed);
			Assert.Equal(stoppedAt, mapCamera.transform.position.y);
		}

		[Fact]
		public void FingerThatStopsBeforeLiftingGivesNoMomentum()
		{
			// Five frames with the finger still before lifting mean the release carries no speed.
			MapCamera mapCamera = Run("WorldMapNew", "press:540,1200", "mouse:540,1000", "frames:5", "release:540,1000");

			Assert.Equal(0f, mapCamera.momentumSpeed);
		}

		[Fact]
		public void CameraStaysInsideTheMap()
		{
			// At the bottom of the map a drag upwards would take the camera below the first world.
			MapCamera mapCamera = Run("WorldMapNew", "press:540,800", "mouse:540,1000", "mouse:540,1200", "release:540,1200", "seconds:2");

			// A drag up from the bottom of the map leaves the camera clamped at zero.
			Assert.Equal(0f, mapCamera.transform.position.y);

			// At the top, a drag past it stops at the last world's segment, however many the config gives.
			foreach (int worlds in new[] { 14, 4, 2 })
			{
				mapCamera = Run("WorldMapNew", "worlds=" + worlds, "frames:20");
				mapCamera.Move(new UnityEngine.Vector2(0f, 1000f));
				Assert.Equal(worlds, UnityEngine.Object.FindObjectsOfType<WorldMapSegment>().Length);
				// The top limit is (worlds - 1) × 10, so four worlds stop at 30 however far past
				// it the move of 1000 tries to go.
				Assert.Equal((worlds - 1) * 10f, mapCamera.transform.position.y);
			}
		}

		[Fact]
		public void ChallengeCameraNeverMoves()
		{
			MapCamera mapCamera = Run("WorldMapChallenge", "press:540,1200", "mouse:540,1000", "mouse:540,800", "release:540,800");
			// Momentum is pushed in directly as well, and the camera still must not move.
			mapCamera.MoveWithMomentum(-3f);
			Host.Program.Frames(10);

			Assert.False(mapCamera.CanMove);
			Assert.Equal(0f, mapCamera.transform.position.y);
			// The size is half the map height on a 1080 by 1920 screen, 6.4 × 0.5 × 1920 / 1080,
			// about 5.689.
			Assert.Equal(6.4f * 0.5f * 1920f / 1080f, mapCamera.GetCamera.orthographicSize, 3);
			Assert.Equal(new[] { "World_Generic PacMan_BKG_Challenge.png" }, UnityEngine.Object.FindObjectsOfType<WorldMapSegment>().Select(s => s.gameObject.name));
		}

		[Fact]
		public void ConfigUpdateReloadsTheNormalMapOnly()
		{
			// A config for four worlds reloads the normal map with four segments.
			Run("WorldMapNew", "frames:20", "config:4", "seconds:3");
			Assert.Equal("WorldMapNew", SceneManager.GetActiveScene().name);
			Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<WorldMapSegment>().Length);

			Run("WorldMapChallenge", "frames:5", "config:4", "seconds:3");
			Assert.Equal("WorldMapChallenge", SceneManager.GetActiveScene().name);
			// On the challenge map the same update leaves the scene as it is, with no loading
			// screen.
			Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingScreenLoader>());
		}
	}
}
