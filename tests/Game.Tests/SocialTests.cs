/*
 * Builds the services with a fake social service holding three friends and a server config of 5
 * levels. It checks the social queries' answers and that the server config is laid over the
 * shipped defaults. Queries answer through callbacks, most of them only after frames run.
 */
using System.Collections.Generic;
using System.IO;

using QuameVio.PacPop;
using QuameVio.ServerService;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SocialTests
	{
		/// <summary>
		/// The services with the fake social service holding three friends, and a server whose
		/// config says the game has 5 levels.
		/// </summary>
		static ISocialService Start()
		{
			Engine.Reset();
			PlayerPrefs.UseFile(Path.GetTempFileName());
			GameObject services = Host.BlankScene.BuildServices(Host.BlankScene.ServerFolder("social-server", "GameConfigDefault.json", "{\"NumberOfLevels\": 5}"));
			Host.HostScene.Set(services.AddComponent<MBFakeSocialService>(), "m_fakeSocialPlayerData", new[]
			{
				new FakeSocialPlayerData { FacebookID = "f1", Name = "Ann", Score = 1200, HighestLevelCompleted = 1000 },
				new FakeSocialPlayerData { FacebookID = "f2", Name = "Bob", Score = 800, HighestLevelCompleted = 2000 },
				new FakeSocialPlayerData { FacebookID = "f3", Name = "Cy", Score = 50, HighestLevelCompleted = 3000 }
			});
			Host.Program.Frames(1);
			// One frame lets the services start before the social service is fetched.
			return BaseServiceLoader.Get.GetService<ISocialService>();
		}

		[Fact]
		public void FriendsScoresLevelsMessagesAndLives()
		{
			ISocialService social = Start();
			List<SocialPlayerInfo> scores = null;
			List<KeyValuePair<SocialPlayerInfo, int>> levels = null;
			List<SocialMessageInfo> messages = null;
			string name = null;
			bool? lifeSent = null;

			social.GetFriendsScores(7, false, string.Empty, result => scores = result);
			social.GetFriendsHighestLevelsCompleted(result => levels = result);
			social.GetReceivedMessages(social.UserID, result => messages = result);
			social.GetPlayerName("f2", result => name = result);
			social.SendLifeToFriend("f1", result => lifeSent = result);
			// The life callback comes back at once while the scores have not arrived yet; 61
			// frames later every answer is in.
			Assert.True(lifeSent);
			Assert.Null(scores);
			Host.Program.Frames(61);

			// Scores come back high to low, each carrying the level index 7 passed in.
			Assert.Equal(new[] { "Ann 1200 7", "Bob 800 7", "Cy 50 7" }, scores.ConvertAll(p => p.UserName + " " + p.Score + " " + p.LevelIndex));
			Assert.Equal(3, levels.Count);
			// Each friend's highest level falls within -1 to 5, 5 being the server's level count.
			Assert.All(levels, pair => Assert.InRange(pair.Value, -1, 5));
			Assert.Equal("Bob", name);
			Assert.Equal(10, messages.Count);
			// All 10 messages come from user "0000", each with one or two items of quantity 1 to
			// 3.
			Assert.All(messages, message =>
			{
				Assert.Equal("0000", message.UserID);
				Assert.InRange(message.Items.Count, 1, 2);
				Assert.All(message.Items, item => Assert.InRange(item.quantity, 1, 3));
			});
		}

		[Fact]
		public void ServerConfigIsLaidOverTheShippedDefault()
		{
			Start();
			PacManGameConfigData config = BaseServiceLoader.Get.GetAs<PacManServiceLoader>().SafelyGetServerGameData();

			// NumberOfLevels comes from the server file, while the 1800 s refill timer and the 14
			// worlds come from the shipped default.
			Assert.Equal(5, config.NumberOfLevels);
			Assert.Equal(1800f, config.HeartRefillTimer);
			Assert.Equal(14, config.WorldDatabase.Count);
		}
	}
}
