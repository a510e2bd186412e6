/*
 * Runs scenes with print steps and checks the sound and music log lines. It checks that the intro
 * jingle keeps the music paused until it ends, and that component sounds play on show or hide as
 * their flags set.
 */
using Xunit;

namespace Game.Tests
{
	public class SoundTests
	{
		[Fact]
		public void IntroJingleKeepsTheMusicPausedUntilItEnds()
		{
			// The intro clip (1 s) starts 1 s after the game starts.
			string output = HostRun.Run("Gameplay", "levelFile=level_test_combo", "seconds:1.5", "print", "seconds:0.4", "print", "seconds:0.3", "print");

			Assert.Contains("music: ", AnimationTests.Printed(output, 0));
			// At 1.5 s the intro is playing with the music paused. At 1.9 s the clip is not over
			// yet, and by 2.2 s (1 s start plus 1 s clip) the music has resumed.
			Assert.Contains("music paused\nsound: intro", AnimationTests.Printed(output, 0));
			Assert.DoesNotContain("music resumed", AnimationTests.Printed(output, 1));
			Assert.Contains("music resumed", AnimationTests.Printed(output, 2));
		}

		[Fact]
		public void ComponentSoundPlaysItsDatabaseClipOnEnableAndDisableAsItsFlagsSay()
		{
			string output = HostRun.Run("AnimationExample", "show:Chime", "print", "hide:Chime", "print", "show:HideChime", "print", "hide:HideChime", "print");

			Assert.Contains("> show:Chime\nsound: chime\n", AnimationTests.Printed(output, 0));
			Assert.Contains("> hide:Chime\nsound: chime\n", AnimationTests.Printed(output, 1));
			// HideChime plays only when hidden, so showing it logs no chime.
			Assert.DoesNotContain("sound: chime", AnimationTests.Printed(output, 2));
			Assert.Contains("> hide:HideChime\nsound: chime\n", AnimationTests.Printed(output, 3));
		}
	}
}
