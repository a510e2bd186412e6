using System;
using System.IO;

using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ColorBlindTests
	{
		static string Start(string prefs, params string[] steps)
		{
			Engine.Reset();
			PlayerPrefs.UseFile(prefs);
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				string[] args = new string[steps.Length + 2];
				args[0] = "Gameplay";
				args[1] = "levelFile=level_test_combo";
				steps.CopyTo(args, 2);
				Assert.True(Host.Program.Run(args));
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString().Replace("\r", "");
		}

		[Fact]
		public void SwitchReArtsBoardAndQueueBubblesAndSurvivesARestart()
		{
			string prefs = Path.GetTempFileName();
			string first = Start(prefs, "frames:2", "print", "colorblind:on", "print");

			Assert.DoesNotContain("_colorblind", AnimationTests.Printed(first, 1));
			Assert.Contains("[art] PacColoredBubble_blue_colorblind", AnimationTests.Printed(first, 2));

			// A second start reads the setting back: the bubbles get their colour-blind art at once.
			string second = Start(prefs, "frames:2", "print", "colorblind:off", "print");

			Assert.Contains("[art] PacColoredBubble_blue_colorblind", AnimationTests.Printed(second, 1));
			Assert.Contains("[art] PacColoredBubble_blue ", AnimationTests.Printed(second, 2));
		}
	}
}
