using System;
using UnityEngine;

namespace QuameVio.ServerService
{
	/// <summary>
	/// A made-up friend's profile, set in the inspector of the fake social service.
	/// </summary>
	[Serializable]
	public class FakeSocialPlayerData
	{
		public string FacebookID;
		public string Name;
		public int Score;
		public int HighestLevelCompleted;
		public Texture2D ProfileImage;
	}
}
