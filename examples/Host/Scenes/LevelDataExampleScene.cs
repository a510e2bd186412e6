// A test screen for the level data: step fetch:all calls LevelDataSingleton.FetchAllLevelData,
// fetch:current FetchCurrentLevel; watch:N runs N frames and prints each level as it loads.
// Options: highest=N (the player's highest completed level index, default -1), event=E (the
// challenge event, default 1), server=DIR (the folder standing for the server; by default one
// this scene fills with a downloaded level_2, a downloaded level_challenge_1_2 and server values
// for level index 2 and challenge level index 0).
using System;
using System.Collections.Generic;

using QuameVio.PacPop;
using UnityEngine;

namespace Host
{
	public class LevelDataExampleScene : HostScene
	{
		const string DOWNLOADED_LEVEL = "{\"rowCount\": 1, \"bubbles\": ["
			+ "{\"bubbleType\": 7, \"bubbleData\": \"\"}, {\"bubbleType\": 7, \"bubbleData\": \"\"}, {\"bubbleType\": 5, \"bubbleData\": \"\"}],"
			+ " \"levelSettings\": {\"bubbleCount\": 40, \"colorWeights\": [{\"color\": \"yellow\", \"weight\": 2}, {\"color\": \"red\", \"weight\": 1}]},"
			+ " \"starScore1\": 900, \"starScore2\": 1800, \"starScore3\": 2700, \"SuperType\": \"LineChomp\", \"SuperChompMatchCount\": 0.3}";
		const string CONTROL_HEADER = "LevelIndex,BubbleCount,BubbleSegmentAddition,Star1Value,Star2Value,Star3Value,SuperType,SuperFillRate\n";

		public override string Name { get { return "LevelDataExample"; } }

		List<PacPopLevelData> m_shownLevels = new List<PacPopLevelData>();
		List<PacPopLevelData> m_shownChallengeLevels = new List<PacPopLevelData>();

		protected override void Build()
		{
			string server = Option("server", null) ?? BlankScene.ServerFolder("level-server",
				"level_2.json", DOWNLOADED_LEVEL,
				"level_challenge_1_2.json", DOWNLOADED_LEVEL,
				"PacLevelsControl.csv", CONTROL_HEADER + "2,50,,2000,4000,6000,SplitChomp,0.5\n",
				"PacChallengeLevelsControl.csv", CONTROL_HEADER + "0,20,,,,,,\n");
			BlankScene.BuildServices(server);
			SaveService saveService = new GameObject("SaveService").AddComponent<SaveService>();
			saveService.playerData.highestLevelCompletedIndex = int.Parse(Option("highest", "-1"));
			saveService.playerData.currentEventNumber = Option("event", "1");
			new GameObject("LevelDataSingleton").AddComponent<LevelDataSingleton>();
		}

		public override void Step(string verb, string value)
		{
			if (verb == "fetch")
			{
				if (value == "all")
				{
					LevelDataSingleton.FetchAllLevelData();
				}
				else
				{
					LevelDataSingleton.FetchCurrentLevel();
				}
				// A fetch loads its first level at once.
				Show(0, "level_", LevelDataSingleton.levelInfoList, m_shownLevels);
				Show(0, "level_challenge_", LevelDataSingleton.challengeLevelInfoList, m_shownChallengeLevels);
			}
			else if (verb == "watch")
			{
				for (int frame = 1; frame <= int.Parse(value); frame++)
				{
					Program.Frames(1);
					Show(frame, "level_", LevelDataSingleton.levelInfoList, m_shownLevels);
					Show(frame, "level_challenge_", LevelDataSingleton.challengeLevelInfoList, m_shownChallengeLevels);
				}
			}
			else
			{
				base.Step(verb, value);
			}
		}

		/// <summary>
		/// Prints the levels that turned up in the list since the last frame.
		/// </summary>
		static void Show(int frame, string name, List<PacPopLevelData> levels, List<PacPopLevelData> shown)
		{
			for (int i = 0; levels != null && i < levels.Count; i++)
			{
				if (shown.Count <= i)
				{
					shown.Add(null);
				}
				if (levels[i] != null && levels[i] != shown[i])
				{
					shown[i] = levels[i];
					Console.WriteLine("frame " + frame + ": " + name + (i + 1) + " " + Describe(levels[i]));
				}
			}
		}

		static string Describe(PacPopLevelData level)
		{
			List<string> weights = new List<string>();
			foreach (QuameVio.BubbleShooter.ColorWeightPair pair in level.colorWeights)
			{
				weights.Add(pair.color + " " + pair.weight);
			}
			return "rows " + level.rowCount + ", board bubbles " + level.bubbles.Count + ", bubbleCount " + level.bubbleCount
				+ ", stars " + level.starScore1 + "/" + level.starScore2 + "/" + level.starScore3
				+ ", super " + level.SuperType + " fill " + level.SuperChompMatchCount + ", colours " + string.Join(", ", weights);
		}

		public override void Print()
		{
			Console.WriteLine("Levels loaded: " + Count(LevelDataSingleton.levelInfoList) + " of " + LevelDataSingleton.levelInfoList.Count
				+ " slots; challenge levels loaded: " + Count(LevelDataSingleton.challengeLevelInfoList)
				+ " of " + (LevelDataSingleton.challengeLevelInfoList == null ? 0 : LevelDataSingleton.challengeLevelInfoList.Count));
		}

		static int Count(List<PacPopLevelData> levels)
		{
			return levels == null ? 0 : levels.FindAll(l => l != null).Count;
		}
	}
}
