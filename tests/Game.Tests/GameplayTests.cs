using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Levels played through the host's Gameplay scene (test levels of Resources/PlaceholderLevelData).
	/// </summary>
	public class GameplayTests
	{
		static string[] Play(string levelFile, params string[] steps)
		{
			string[] start = { "Gameplay", "levelFile=" + levelFile, "seconds:1.5", "print", "button:YesButton", "seconds:2" };
			string[] args = new string[start.Length + steps.Length];
			start.CopyTo(args, 0);
			steps.CopyTo(args, start.Length);
			return args;
		}

		[Fact]
		public void LevelStartsWithTheIntroPopupThenTheHeroLetsThrowingBegin()
		{
			string text = HostRun.Run(Play("level_test_combo", "print"));

			Assert.Contains("popup: Test level level_test_combo: free 3 pets with 8 bubbles", text);
			Assert.Contains("[board] b b g g r r y y o o\n[board]  B . G . R . . . .\n[board] . . p . . . . . . .", text.Replace("\r", ""));
			Assert.Contains("[queue] b g  shots left 8", text);
			Assert.Contains("[text] BubbleCounter: 8", text);
			Assert.Contains("[text] FoodCount: 3", text);
			// Throwing stays off while the popup is up and comes on after the hero's intro.
			int popupUp = text.IndexOf("[score] 0  food 3  input off");
			int introDone = text.IndexOf("[score] 0  food 3  input on");
			Assert.True(popupUp >= 0 && introDone > popupUp);
		}

		[Fact]
		public void MapLevelStartsWithTheAdAnalyticsMusicIntroAndTutorial()
		{
			string text = HostRun.Run("Gameplay", "level=0", "seconds:1.5", "button:YesButton", "seconds:2");

			Assert.Contains("Ad stand-in: level start ad asked, no ad shown", text);
			Assert.Contains("Analytics stand-in: in-game loading end", text);
			Assert.Contains("music: World_1.mp3", text);
			Assert.Contains("popup: Level 1: free 3 pets with 30 bubbles", text);
			Assert.Contains("[text] TutorialText: Aim at bubbles of your colour and let go to throw.", text);
		}

		[Fact]
		public void LevelPastTheThirdStartsAndPlaysATurn()
		{
			string text = HostRun.Run("Gameplay", "level=10", "seconds:1.5", "button:YesButton", "seconds:2", "shoot:-4,5");

			Assert.Contains("popup: Level 11: free 1 pets with 10 bubbles", text);
			Assert.Contains("[score] 30  food 0", text);
		}

		[Fact]
		public void ThreeOfAColourPopCutOffBubblesDropTheComboRaisesTheScoreAndTheLastFoodWins()
		{
			// Shot 2 is thrown by touch, at the screen point of (-1.5, 6.1).
			string text = HostRun.Run(Play("level_test_combo", "shoot:-4,5", "seconds:1.35", "print", "touch:396,1545.6", "touchmove:396,1545.6", "touchend:396,1545.6",
				"seconds:1.3", "print", "seconds:1.7", "print", "shoot:0,5")).Replace("\r", "");

			// Shot 1: blue pair + blue food + the shot pop, 4 x 10; the hero cheers the match, then
			// plays the ten-left idle.
			Assert.Contains("[board] . . g g r r y y o o\n[board]  . . G . R . . . .\n[board] . . p . . . . . . .\n[queue] g r  shots left 7\n[score] 40  food 2", text);
			int cheer = text.IndexOf("[hero] Match_Small, clip match_small");
			Assert.True(cheer >= 0 && text.IndexOf("[hero] Idle_Ten_Left, clip idle_10left", cheer) > cheer);
			// The freed pet flies to the HUD's food icon.
			Assert.Contains("[fly-to] freed pet at (-4.00, 9.00, 0.00)", AnimationTests.Printed(text, 2));
			// The hero cheers shot 2's match from the ten-left idle too.
			Assert.Contains("[hero] Match_Small, clip match_small", AnimationTests.Printed(text, 3));
			// Shot 2 (combo 1): green pair + green food + the shot pop, 4 x 10; the purple bubble hung from
			// the green food drops after the combo went up to 2 (x2).
			Assert.Contains("[board] . . . . r r y y o o\n[board]  . . . . R . . . .\n[board] . . . . . . . . . .\n", text);
			Assert.Contains("[score] 100  food 1", text);
			Assert.Contains("[text] Combo: x2", text);
			Assert.Contains("[text] BubbleCounter: 6", text);
			// Shot 3 at combo 2: 4 x 20; then combo 3 and the four bubbles left go up as fireworks, 4 x 30.
			Assert.Contains("firework: y\nfirework: y\nfirework: o\nfirework: o\npopup: Level complete! Score 300", text);
			Assert.Contains("[board] . . . . . . . . . .\n[board]  . . . . . . . . .", text);
			Assert.Contains("[score] 300  food 0  input off", text);
		}

		[Fact]
		public void EmptyQueueLosesAndGivingUpEndsTheLevel()
		{
			string text = HostRun.Run(Play("level_test_lose", "shoot:3,5", "shoot:-3,5", "button:NoButton"));

			Assert.Contains("sound: lose", text);
			Assert.Contains("popup: Out of bubbles! Play on with 5 more?", text);
			Assert.Contains("popup: Level failed. Score 30", text);
			Assert.True(text.IndexOf("Out of bubbles") < text.IndexOf("Level failed"));
		}

		[Fact]
		public void SecondChanceAddsBubblesAndPlayGoesOnToTheWin()
		{
			string text = HostRun.Run(Play("level_test_second", "shoot:3,5", "button:YesButton", "seconds:1", "shoot:-4,5"));

			Assert.Contains("[queue]   shots left 0", text);
			Assert.Contains("popup: Out of bubbles! Play on with 5 more?", text);
			Assert.Contains("popup: Level complete! Score 130", text);
			Assert.Contains("[text] BubbleCounter: 4", text);
		}
	}
}
