/*
 * Holds plain data for the social service, together with the ISocialService contract that uses it.
 * Player entries carry an ID, name, score and level. Messages carry a type, a sender ID, a message
 * ID and a list of item type and quantity pairs. Lookups in the interface return nothing directly
 * and deliver their results through callbacks. Each data class has a copy constructor that goes
 * through its full constructor, and a ToString for debug output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.ServerService
{
	/// <summary>
	/// A value type, so assigning it or adding it to a list copies both fields.
	/// </summary>
	public struct SocialMessageItem
	{
		public int itemType;
		public int quantity;

		// tostring operator for debug
		public override string ToString()
		{
			// Example: itemType 3 with quantity 2 formats as [itemType=3, quantity=2].
			return String.Format(
				"[itemType={0}, quantity={1}]",
				itemType.ToString(), quantity.ToString()
			);
		}
	}


	public class SocialMessageInfo
	{ 
		MessageType m_messageType;
		string m_userID = string.Empty;
		/// <summary>
		/// Starts as an empty list so that ToString and Items.Count work on a message built with
		/// the parameterless constructor; the setter can replace it with any list.
		/// </summary>
		List<SocialMessageItem> m_items = new List<SocialMessageItem>(); 
		string m_messageId = string.Empty;

		// Constructors
		public SocialMessageInfo()
		{
		}

		// myClone constructor
		public SocialMessageInfo(SocialMessageInfo myClone) 
			: this(myClone.UserID, myClone.Items, myClone.MessageId, myClone.MessageType)
		{
		}
	
		/// <summary>
		/// Stores the given list reference itself, so the copy constructor leaves the clone and the
		/// source sharing one Items list, and an item added to either shows in both.
		/// </summary>
		public SocialMessageInfo(
			string userId,
			List<SocialMessageItem> items,
			string messageId,
			MessageType messageType)
		{
			UserID = userId;
			Items = items;
			MessageId = messageId;
			MessageType = messageType;
		}

		// Properties
		public string UserID {
			get {
				return m_userID;
			}
			set {
				m_userID = value;
			}
		}

		public List<SocialMessageItem> Items {
			get { 
				return m_items;
			}
			set {
				m_items = value;
			}
		}


		public string MessageId {
			get {
				return m_messageId;
			}
			set {
				m_messageId = value;
			}
		}

		public MessageType MessageType {
			get {
				return m_messageType;
			}
			set {
				m_messageType = value;
			}
		}

		// tostring operator for debug
		public override string ToString()
		{
			// Example: two items give "(2), [itemType=1, quantity=3], [itemType=4, quantity=1]",
			// and an empty list gives "(0)".
			string itemsCount = "(" + Items.Count + ")";
			if (Items.Count > 0)
			{
				foreach(SocialMessageItem item in Items)
				{
					itemsCount += ", " + item.ToString();
				}
			}

			return String.Format(
				"[SocialMessageInfo: UserID={0}, Items={1}, MessageId={2}, MessageType={3}]",
				UserID,
				itemsCount,
				MessageId,
				MessageType.ToString()
			);
		}
	}

	public class SocialPlayerInfo
	{
		string m_userID = string.Empty;
		string m_userName = string.Empty;
		/// <summary>
		/// Score and level index stay -1 when the parameterless constructor is used.
		/// </summary>
		int m_score = -1;
		int m_levelIndex = -1;

		public SocialPlayerInfo()
		{
		}

		public SocialPlayerInfo(string userID, string userName, int score, int levelIndex)
		{
			UserID = userID;
			UserName = userName;
			Score = score;
			LevelIndex = levelIndex;
		}

		// myClone constructor
		public SocialPlayerInfo(SocialPlayerInfo myClone) 
			: this(myClone.UserID, myClone.UserName, myClone.Score, myClone.LevelIndex)
		{
		}

		public string UserID {
			get {
				return m_userID;
			}
			set {
				m_userID = value;
			}
		}

		public string UserName {
			get {
				return m_userName;
			}
			set {
				m_userName = value;
			}
		}

		public int Score {
			get { 
				return m_score;
			}
			set {
				m_score = value;
			}
		}
		public int LevelIndex {
			get { 
				return m_levelIndex;
			}
			set {
				m_levelIndex = value;
			}
		}

		// tostring operator for debug
		public override string ToString()
		{
			return String.Format(
				"[SocialPlayerInfo: UserID={0}, UserName={1}, Score={2}, LevelIndex={3}]",
				UserID,
				UserName,
				Score,
				LevelIndex
			);
		}
	}

	/// <summary>
	/// The social network: friends' scores and progress, messages, names and lives between friends.
	/// Lookups answer through their callback.
	/// </summary>
	public interface ISocialService
	{
		string UserID { get; }

		void GetFriendsScores(int level, bool isChallengeMode, string challengeId, Action<List<SocialPlayerInfo>> callback);
		/// <summary>
		/// Each friend with the index of the highest level they completed (-1 for none).
		/// </summary>
		void GetFriendsHighestLevelsCompleted(Action<List<KeyValuePair<SocialPlayerInfo, int>>> callback);

		void GetReceivedMessages(string userID, Action<List<SocialMessageInfo>> callback);
		void GetPlayerName(string userId, Action<string> callback = null);

		void SendLifeToFriend(string userId, Action<bool> callback = null);
	}
}
