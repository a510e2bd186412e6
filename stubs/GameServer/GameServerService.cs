// Stand-in for the game's server: a local folder plays its part. It serves the game config
// (the A/B group's config file), the level files the game has downloaded (level_N.json,
// level_challenge_<event>_N.json) and the per-level values of the group's control files (CSV:
// LevelIndex,BubbleCount,BubbleSegmentAddition,Star1Value,Star2Value,Star3Value,SuperType,
// SuperFillRate; an empty cell sends no value). It prints what it is asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using QuameVio.PacPop;
using UnityEngine;

namespace QuameVio.ServerService
{
	public class GameServerService : MonoBehaviour, IService, IServerService, IDynamicLevelService
	{
		/// <summary>
		/// The folder that stands for the server.
		/// </summary>
		public string folder;

		private ABGroupInfo m_group = new ABGroupInfo();
		private string m_gameConfigData;
		private Dictionary<int, DynamicLevelData> m_levelData;
		private Dictionary<int, DynamicLevelData> m_challengeLevelData;

		public event Action GameConfigDataUpdatedEvent;

		public string GameConfigData
		{
			get { return m_gameConfigData; }
		}

		void Start()
		{
			FetchGameConfig();
		}

		/// <summary>
		/// Reads the game config the server holds; when there is one, tells the game it arrived.
		/// </summary>
		public void FetchGameConfig()
		{
			string path = Path.Combine(folder, m_group.GameConfigFile);
			m_gameConfigData = File.Exists(path) ? File.ReadAllText(path) : null;
			Debug.Log("Server stand-in: game config asked, " + (m_gameConfigData != null ? "sent " + m_gameConfigData.Trim() : "none held"));
			if (m_gameConfigData != null && GameConfigDataUpdatedEvent != null)
			{
				GameConfigDataUpdatedEvent();
			}
		}

		public bool HasDynamicLevelDownload(int levelIndex)
		{
			return File.Exists(LevelPath(levelIndex));
		}

		public string GetDynamicLevelDownloadPath(int levelIndex)
		{
			Debug.Log("Server stand-in: downloaded file of level index " + levelIndex + " asked: " + LevelPath(levelIndex));
			return LevelPath(levelIndex);
		}

		public bool HasDynamicLevelData(int levelIndex)
		{
			return LevelData().ContainsKey(levelIndex);
		}

		public DynamicLevelData GetDynamicLevelData(int levelIndex)
		{
			return Sent("level index " + levelIndex, LevelData()[levelIndex]);
		}

		public bool HasDynamicChallengeLevelDownload(int levelIndex, string eventNumber)
		{
			return Directory.GetFiles(folder, "level_challenge_*_" + (levelIndex + 1) + ".json").Length > 0;
		}

		public string GetDynamicChallengeLevelDownloadPath(int levelIndex, string eventNumber)
		{
			string path = Path.Combine(folder, LevelDataSingleton.GetChallengeLevelName(levelIndex, eventNumber) + ".json");
			Debug.Log("Server stand-in: downloaded file of challenge level index " + levelIndex + " for event " + eventNumber + " asked: " + (File.Exists(path) ? path : "not for this event"));
			return File.Exists(path) ? path : string.Empty;
		}

		public bool HasDynamicChallengeLevelData(int levelIndex)
		{
			return ChallengeLevelData().ContainsKey(levelIndex);
		}

		public DynamicLevelData GetDynamicChallengeLevelData(int levelIndex)
		{
			return Sent("challenge level index " + levelIndex, ChallengeLevelData()[levelIndex]);
		}

		private static DynamicLevelData Sent(string level, DynamicLevelData data)
		{
			Debug.Log("Server stand-in: values of " + level + " asked, sent bubbles " + data.BubbleCount + ", segment bubbles " + data.BubbleSegmentAddition
				+ ", stars " + data.Star1Value + "/" + data.Star2Value + "/" + data.Star3Value + ", super '" + data.SuperType + "' fill " + data.SuperFillRate);
			return data;
		}

		private string LevelPath(int levelIndex)
		{
			return Path.Combine(folder, "level_" + (levelIndex + 1) + ".json");
		}

		private Dictionary<int, DynamicLevelData> LevelData()
		{
			if (m_levelData == null)
			{
				m_levelData = ReadControlFile(m_group.DynamicLevelDataFile);
			}
			return m_levelData;
		}

		private Dictionary<int, DynamicLevelData> ChallengeLevelData()
		{
			if (m_challengeLevelData == null)
			{
				m_challengeLevelData = ReadControlFile(m_group.DynamicChallengeLevelDataFile);
			}
			return m_challengeLevelData;
		}

		private Dictionary<int, DynamicLevelData> ReadControlFile(string fileName)
		{
			Dictionary<int, DynamicLevelData> table = new Dictionary<int, DynamicLevelData>();
			string path = Path.Combine(folder, fileName);
			if (File.Exists(path) == false)
			{
				return table;
			}

			string[] lines = File.ReadAllLines(path);
			// The first line names the columns.
			for (int i = 1; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split(',');
				if (cells.Length < 8)
				{
					continue;
				}
				DynamicLevelData data = new DynamicLevelData();
				data.BubbleCount = Number(cells[1]);
				data.BubbleSegmentAddition = Number(cells[2]);
				data.Star1Value = Number(cells[3]);
				data.Star2Value = Number(cells[4]);
				data.Star3Value = Number(cells[5]);
				data.SuperType = cells[6].Trim();
				data.SuperFillRate = cells[7].Trim().Length == 0 ? -1f : float.Parse(cells[7], CultureInfo.InvariantCulture);
				table[int.Parse(cells[0])] = data;
			}
			return table;
		}

		private static int Number(string cell)
		{
			return cell.Trim().Length == 0 ? 0 : int.Parse(cell);
		}
	}
}
