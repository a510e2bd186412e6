// A test screen for the heart refill: a "HeartTimer" object with HeartReplenishTimer over the
// player's save data, as the world map holds it. Options: life=N (hearts now, default 1),
// ago=S (seconds since the last refill, default 1300), refill=S (the server's refill interval,
// default 600; unset = a server that sends no config, none = no server).
using System;

using QuameVio.GameLib.Scripts;
using QuameVio.PacPop;
using UnityEngine;

namespace Host
{
	public class HeartsExampleScene : HostScene
	{
		public override string Name { get { return "HeartsExample"; } }

		protected override void Build()
		{
			string refill = Option("refill", "600");
			BlankScene.BuildServices(refill == "none" ? null : refill == "unset" ? BlankScene.ServerFolder("hearts-server")
				: BlankScene.ServerFolder("hearts-server", "GameConfigDefault.json", "{\"HeartRefillTimer\": " + refill + "}"));
			SaveService saveService = new GameObject("SaveService").AddComponent<SaveService>();
			saveService.playerData.life = int.Parse(Option("life", "1"));
			saveService.playerData.lastLifeReplenished = Now() - double.Parse(Option("ago", "1300"));
			Console.WriteLine("Before: " + Describe(saveService.playerData));
			new GameObject("HeartTimer").AddComponent<HeartReplenishTimer>().saveService = saveService;
		}

		static double Now()
		{
			return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		}

		static string Describe(PlayerData playerData)
		{
			return "hearts " + playerData.life + " of " + PlayerData.maxLife + ", last refill " + Math.Round(Now() - playerData.lastLifeReplenished) + " s ago";
		}

		public override void Print()
		{
			HeartReplenishTimer timer = UnityEngine.Object.FindObjectOfType<HeartReplenishTimer>();
			Console.WriteLine("After: " + Describe(timer.playerData) + ", refill every " + HeartReplenishTimer.restoreDurationInSecs
				+ " s, next heart in " + timer.timeLeftInSecs + " s");
		}
	}
}
