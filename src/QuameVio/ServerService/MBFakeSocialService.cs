/*
 * Stands in for a social backend by answering ISocialService and related calls from an
 * inspector-filled array of fake player entries and from random numbers. Each lookup starts a
 * coroutine that waits a random 0.5 to 2 seconds and then invokes its callback once; when the
 * callback is null it builds nothing. Sending a life and deleting a message instead answer true at
 * once, and the login state, user ID and name are fixed values. Because results come from
 * coroutines, the component must sit on an active, enabled object, or the callbacks never arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;

namespace QuameVio.ServerService
{
	public class MBFakeSocialService : MonoBehaviour, ISocialService, IService, IAutoInitService
	{
		#region events
		public event Action ConnectionSuccessfulEvent;
		public event Action<string> ConnectionFailedEvent;

		public event Action ConnectionStatusChangedEvent;
		#endregion

		// fake profile data!
		[SerializeField]
		FakeSocialPlayerData[] m_fakeSocialPlayerData;

		// This method can do nothing or you can have an init status
		// with the isInited check
		public void InitService()
		{
		}

		public bool IsInited {
			get {
				return true;
			}
		}
		public bool IsLoggedIn {
			get {
				return true;
			}
		}
		public void Login()
		{
		}
		public void LogOut()
		{
		}
		public string UserID {
			get {
				return "0000";
			}
		}
		public string UserName {
			get {
				return "FakeUser";
			}
		}


		public void PostMyScore(string textOfPost, string caption, Action<bool> callback = null)
		{
		}

		// social integration for invite, score post, and data gathering
		public void InviteFriends()
		{
		}
		public void AskFriends()
		{
		}
		public void GetFriendsScores(int level, bool isChallengeMode, string challengeId, Action<List<SocialPlayerInfo>> callback)
		{

			StartCoroutine(DoGetFriendsScores(level, callback));
		}

		IEnumerator DoGetFriendsScores(int level, Action<List<SocialPlayerInfo>> callback)
		{
			// The float overload of Random.Range can return either end, so the delay lies between
			// 0.5 and 2.0 seconds inclusive.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 2.0f));

			if (callback != null) {
				List<SocialPlayerInfo> socialPlayerInfoList = new List<SocialPlayerInfo>();
				if (m_fakeSocialPlayerData.Length > 0) {
					foreach (FakeSocialPlayerData data in m_fakeSocialPlayerData) {
						// One entry per fake profile, each tagged with the requested level instead
						// of stored progress; an empty array gives an empty list.
						socialPlayerInfoList.Add(new SocialPlayerInfo(data.FacebookID, data.Name, data.Score, level));
					}
				}
				callback.Invoke(socialPlayerInfoList);
			}
		}
		public void GetFriendsHighestLevelsCompleted(Action<List<KeyValuePair<SocialPlayerInfo, int> >> callback)
		{
			StartCoroutine(DoGetFriendsHighestLevelsCompleted(callback));
		}

		IEnumerator DoGetFriendsHighestLevelsCompleted(Action<List<KeyValuePair<SocialPlayerInfo, int> >> callback)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 2.0f));

			if (callback != null) {
				// The level cap comes from the server game data held by the service loader
				// singleton.
				PacManGameConfigData gameConfigData = Utils.MBSingleton<BaseServiceLoader>.Get.GetAs<PacManServiceLoader>().SafelyGetServerGameData();
				int maxlevels = gameConfigData.NumberOfLevels;

				List<KeyValuePair<SocialPlayerInfo, int>> socialPlayerInfoList = new List<KeyValuePair<SocialPlayerInfo, int>>();
				if (m_fakeSocialPlayerData.Length > 0) {
					foreach (FakeSocialPlayerData data in m_fakeSocialPlayerData) {
						// The int overload of Random.Range excludes its upper bound. Example: with
						// HighestLevelCompleted 5 and 10 levels, the draw runs from -1 to 14, and
						// Clamp turns 11 through 14 into 10, so the result falls in -1 to 10. The
						// same number is used both as LevelIndex and as the pair's value.
						int levelAmount = Mathf.Clamp(UnityEngine.Random.Range(-1, data.HighestLevelCompleted + 10), -1, maxlevels);
						socialPlayerInfoList.Add(new KeyValuePair<SocialPlayerInfo, int>(new SocialPlayerInfo(data.FacebookID, data.Name, data.Score, levelAmount), levelAmount));
					}
				}
				callback.Invoke(socialPlayerInfoList);
			}
		}

		// message and messaging requests
		public void GetReceivedMessages(string userID, Action<List<SocialMessageInfo>> callback)
		{
			StartCoroutine(DoGetReceivedMessages(userID, callback));
		}
		IEnumerator DoGetReceivedMessages(string userID, Action<List<SocialMessageInfo>> callback)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 2.0f));

			if (callback != null) {
				List<SocialMessageInfo> infoList = new List<SocialMessageInfo>();
				// Always ten messages, each carrying the requested user ID so that a reply can
				// target it; MessageId stays empty.
				for (int i = 0; i < 10; i++) {
					SocialMessageInfo socialMessageInfo = new SocialMessageInfo();
					socialMessageInfo.UserID = userID; // for reply message
					socialMessageInfo.Items = new List<SocialMessageItem>();
					SocialMessageItem item;

					item = new SocialMessageItem();
					// Item types fall in 1 to 7 and quantities in 1 to 3 because the int upper
					// bound is exclusive; a second item is added when the 0-or-1 draw returns 1,
					// so about half the messages carry two items.
					item.itemType = UnityEngine.Random.Range(1, 8);
					item.quantity = UnityEngine.Random.Range(1, 4);
					socialMessageInfo.Items.Add(item);

					if (UnityEngine.Random.Range(0, 2) == 1) {
						item = new SocialMessageItem();
						item.itemType = UnityEngine.Random.Range(1, 8);
						item.quantity = UnityEngine.Random.Range(1, 4);
						socialMessageInfo.Items.Add(item);
					}

					// The values 0 through 32 are 33 of the 100 possible draws, so about a third
					// of the messages are life requests and the rest are sent lives.
					if (UnityEngine.Random.Range(0, 100) <= 32) {
						socialMessageInfo.MessageType = MessageType.requestLife;
					}
					else {
						socialMessageInfo.MessageType = MessageType.sentLife;
					}

					infoList.Add(socialMessageInfo);
				}
				callback.Invoke(infoList);
			}
		}

		// profile image
		public void GetProfilePicture(string userId, Action<string, Texture2D> callback = null)
		{
			StartCoroutine(DoGetProfilePicture(userId, callback));
		}
		IEnumerator DoGetProfilePicture(string userId, Action<string, Texture2D> callback)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 2.0f));
			if (callback != null) {
				Texture2D tex = null;
				// Scans every entry without stopping, so with duplicate IDs the last match wins;
				// when nothing matches, the callback receives a null texture.
				foreach (FakeSocialPlayerData data in m_fakeSocialPlayerData) {
					if (data.FacebookID == userId) {
						tex = data.ProfileImage;
					}
				}

				callback.Invoke(userId, tex);
			}
		}


		// player user names
		public void GetPlayerName(string userId, Action<string> callback = null)
		{
			StartCoroutine(DoGetPlayerName(userId, callback));
		}
		IEnumerator DoGetPlayerName(string userId, Action<string> callback)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 2.0f));
			if (callback != null) {
				string name = string.Empty;
				// Uses the same scan as for pictures: the last match wins, and an unknown ID gives
				// an empty string.
				foreach (FakeSocialPlayerData data in m_fakeSocialPlayerData) {
					if (data.FacebookID == userId) {
						name = data.Name;
					}
				}

				callback.Invoke(name);
			}
		}


		// sending lives to your friends
		public void SendLifeToFriend(string userId, Action<bool> callback = null)
		{
			// Answers synchronously, before the call returns, unlike the delayed lookups.
			if (callback != null) {
				callback.Invoke(true);
			}
		}

		public void DeleteMessageId(SocialMessageInfo messageInfo, Action<bool> callback = null)
		{
			if (callback != null) {
				callback.Invoke(true);
			}
		}

		public bool CanSendLifeToFriend(string userId)
		{
			return true;
		}
	}
}
