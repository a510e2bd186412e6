/*
 * Drives the host program through scripted steps (scene, settings, timed waits, buttons, print
 * dumps) and checks the hero, pet, burst and tutorial states it reports. Each assertion looks only
 * at the stretch of output between two prints. Printed does that slicing, and the bonus-round and
 * sound tests reuse it.
 */
using Xunit;

namespace Game.Tests
{
	public class AnimationTests
	{
		/// <summary>What came after the n-th "> print" step up to the next one (before the first for 0).</summary>
		public static string Printed(string output, int n)
		{
			// Carriage returns are dropped so expected text can use \n alone. Splitting on ">
			// print" puts everything before the first print at index 0, so index n starts with
			// what the n-th print dumped. An n past the number of prints throws
			// IndexOutOfRangeException.
			return output.Replace("\r", "").Split("> print")[n];
		}

		[Fact]
		public void HeroFollowsTheShootersEvents()
		{
			// Four seconds covers the level's start and YesButton begins play. Each print then
			// captures the hero after the step before it: intro, then idle, then the booster, then
			// the reaction to the shot.
			string output = HostRun.Run("Gameplay", "levelFile=level_test_combo", "seconds:4", "button:YesButton", "seconds:0.5", "print", "seconds:1", "print",
				"button:BoosterButton2", "print", "shoot:-4.5,6", "seconds:0.3", "print");

			Assert.Contains("[hero] Intro, clip intro playing", Printed(output, 1));
			Assert.Contains("[hero] Idle, clip idle_", Printed(output, 2));
			Assert.Contains("[hero] Booster_Activate, clip booster_activate playing", Printed(output, 3));
			// The throw ends the booster pose; the turn's four pops queue the small match reaction.
			Assert.Contains("[hero] Booster_BackToIdle", Printed(output, 3));
			Assert.Contains("[hero] Match_Small, clip match_small playing", Printed(output, 4));
		}

		[Fact]
		public void FreedPetLandsOnItsDropLocationAndFlyToBurstFollowsTheAnimatorState()
		{
			string output = HostRun.Run("AnimationExample", "pet:3", "seconds:6", "print", "pet:happy", "seconds:2", "print",
				"flyto:5,9", "seconds:0.6", "print", "seconds:0.6", "print", "tutorial:Aim", "seconds:0.5", "print", "tutorial:", "seconds:0.5", "print");

			Assert.Contains("pet landed", Printed(output, 0));
			Assert.Contains("[pet] on DropLocation3, clip Idle_Default playing, PetNormal -> PetLight", Printed(output, 1));
			Assert.Contains("[pet] on DropLocation3, clip Happy playing", Printed(output, 2));
			Assert.Contains("state Pop, burst shown", Printed(output, 3));
			Assert.Contains("state Out, burst hidden", Printed(output, 4));
			Assert.Contains("[tutorial] shown, pointer animations 1", Printed(output, 5));
			Assert.Contains("[text] TutorialText: Aim", Printed(output, 5));
			Assert.Contains("[tutorial] hidden, pointer animations 0", Printed(output, 6));
		}

		[Fact]
		public void HeroPlaysATimeoutClipOnlyAfterTenIdleSeconds()
		{
			// The clock starts with the scene; a press restarts it.
			string output = HostRun.Run("AnimationExample", "hero:Intro", "seconds:8", "press:0,0", "release:0,0", "seconds:8", "print", "seconds:3", "print");

			// Eight seconds after the press is still short of ten idle seconds, so the hero is in
			// Idle; three more make eleven, past the limit.
			Assert.Contains("[hero] Idle, clip idle_", Printed(output, 1));
			// Which timeout is picked may vary, so the pattern accepts any of the four clips.
			Assert.Matches(@"\[hero\] Timeout_\w+, clip (idle_cellphone|idle_juggle|idle_popcorn|super_cabbagepatch) playing", Printed(output, 2));
		}

		[Fact]
		public void WinPlaysThreeTimesThenWinIdle()
		{
			// 2.9 s falls just short of three plays of the win clip and 3.2 s is past them, so the
			// done callback shows only in the second slice.
			string output = HostRun.Run("AnimationExample", "hero:Win", "seconds:2.9", "print", "seconds:0.3", "print");

			Assert.DoesNotContain("hero done", Printed(output, 0));
			Assert.Contains("[hero] Win, clip win playing", Printed(output, 1));
			Assert.Contains("hero done: Win", Printed(output, 1));
			Assert.Contains("[hero] Win_Idle, clip hellothere playing", Printed(output, 2));
		}

		[Fact]
		public void CallbackFiresOnceAndAQueuedStateFollowsTheInternalFollowUp()
		{
			// Booster_Yaaah moves on to Booster_BackToIdle by itself.
			string output = HostRun.Run("AnimationExample", "hero:Booster_Yaaah", "seconds:0.7", "print", "queue:Win", "seconds:1.2", "print");

			Assert.Contains("hero done: Booster_Yaaah", Printed(output, 0));
			// Checked over the whole output: the callback is raised for the requested state only,
			// never for the state it moves on to by itself.
			Assert.DoesNotContain("hero done: Booster_BackToIdle", output);
			Assert.Contains("[hero] Win, clip win playing", Printed(output, 2));
		}

		[Fact]
		public void CabbagePatchPlaysItsSixTimes()
		{
			// Its clip lasts half a second.
			string output = HostRun.Run("AnimationExample", "hero:Timeout_CabbagePatch", "seconds:2.9", "print", "seconds:0.3", "print");

			// Six plays of a half-second clip take 3 s: 2.9 s is short of that and 3.2 s past it,
			// so done appears only after the second wait.
			Assert.DoesNotContain("hero done", Printed(output, 0));
			Assert.Contains("hero done: Timeout_CabbagePatch", Printed(output, 1));
		}

		[Fact]
		public void ExitClipRaisesItsGhostAndWipeTriggers()
		{
			string output = HostRun.Run("AnimationExample", "hero:Exit", "seconds:2.2");

			// The trigger lines must come in exactly this order and end right before the done
			// line, so every clip event fires before the callback.
			Assert.Contains("exit trigger 0\nexit trigger 1\nexit trigger 2\nexit trigger 3\nexit trigger 999\nhero done: Exit", output.Replace("\r", ""));
		}
	}
}
