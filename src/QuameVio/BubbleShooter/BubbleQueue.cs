using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// The shots left (bubbleCount) and the bubbles waiting to be shot: bubbles[0] is the loaded
	/// one (activeBubble) at the queue's own position, the next ones lie along slotOffset. Each
	/// GenerateNextBubble adds one coloured bubble, while fewer than queueLength (and fewer than
	/// bubbleCount) are waiting; its colour is the next of the level's starting bubbles, else drawn
	/// from the level's colour weights.
	/// </summary>
	public class BubbleQueue : MonoBehaviour
	{
		/// <summary>
		/// A bubble entered the queue (generated, inserted or replaced); the shooter turns it into
		/// OnBubbleAddedOnQueue.
		/// </summary>
		public event Action<IBubble> BubbleAddedEvent;
		/// <summary>
		/// bubbleCount changed; the counter label shows it.
		/// </summary>
		public event Action<int> BubbleCountChangedEvent;

		[SerializeField]
		private BubbleDatabase m_bubbleDatabase;
		[SerializeField]
		private Board m_board;
		[SerializeField]
		private int m_queueLength = 2;
		[SerializeField]
		private Vector3 m_slotOffset = new Vector3(-1.5f, -0.5f, 0f);
		[SerializeField]
		private Vector3 m_introOffset = new Vector3(-6f, 0f, 0f);
		[SerializeField]
		private float m_moveDuration = 0.25f;
		[SerializeField]
		private bool m_isBubbleInfinite;

		private int m_bubbleCount;
		private List<IBubble> m_bubbles = new List<IBubble>();
		private List<ColorWeightPair> m_colorWeights = new List<ColorWeightPair>();
		private List<BubbleColorMask> m_startingBubbles = new List<BubbleColorMask>();

		public BubbleDatabase bubbleDatabase { get { return m_bubbleDatabase; } }
		public List<IBubble> bubbles { get { return m_bubbles; } }
		public int bubblesGenerated { get; private set; }
		public bool isBubbleInfinite { get { return m_isBubbleInfinite; } }

		public IBubble activeBubble
		{
			get { return m_bubbles.Count > 0 ? m_bubbles[0] : null; }
		}

		/// <summary>
		/// Shots left, the loaded bubble included.
		/// </summary>
		public int bubbleCount
		{
			get { return m_bubbleCount; }
			set
			{
				m_bubbleCount = value;
				if (BubbleCountChangedEvent != null)
				{
					BubbleCountChangedEvent(m_bubbleCount);
				}
			}
		}

		/// <summary>
		/// Takes the level's shot count, starting bubbles and colour weights, and fills the queue
		/// anew.
		/// </summary>
		public void Load(ILevelData levelData)
		{
			PlaceholderLevelData data = (PlaceholderLevelData)levelData;
			foreach (IBubble bubble in m_bubbles)
			{
				PoolManager.PoolObject(bubble.gameObject);
			}
			m_bubbles.Clear();
			bubblesGenerated = 0;
			m_colorWeights = new List<ColorWeightPair>(data.colorWeights);
			m_startingBubbles = new List<BubbleColorMask>(data.startingBubbles);
			bubbleCount = data.bubbleCount;
			for (int i = 0; i < m_queueLength; i++)
			{
				GenerateNextBubble(false);
			}
			Reposition();
		}

		/// <summary>
		/// Adds one coloured bubble at the end of the queue; false when the queue already holds
		/// what is left to shoot.
		/// </summary>
		public bool GenerateNextBubble(bool playAnimation)
		{
			int wanted = m_isBubbleInfinite ? m_queueLength : Math.Min(m_queueLength, m_bubbleCount);
			if (m_bubbles.Count >= wanted)
			{
				return false;
			}
			BubbleColorMask color = NextColor();
			IBubble bubble = CreateBubble(BubbleDatabase.COLORED_BUBBLE);
			bubble.bubbleColorMask = color;
			bubblesGenerated++;

			m_bubbles.Add(bubble);
			bubble.gameObject.transform.position = SlotPosition(m_bubbles.Count);
			RaiseBubbleAdded(bubble);
			if (playAnimation)
			{
				StartCoroutine(MoveToSlots());
			}
			return true;
		}

		/// <summary>
		/// Puts a new bubble of the type in front, as the loaded bubble (a super entering the queue).
		/// </summary>
		public void InsertBubbleInQueue(int bubbleType)
		{
			IBubble bubble = CreateBubble(bubbleType);
			m_bubbles.Insert(0, bubble);
			RaiseBubbleAdded(bubble);
		}

		/// <summary>
		/// Swaps the loaded bubble for a new one of the type (it keeps no colour of the old one).
		/// </summary>
		public void ReplaceActiveBubble(int bubbleType)
		{
			ReplaceBubbleInQueue(CreateBubble(bubbleType), 0);
		}

		/// <summary>
		/// Puts the bubble in the slot (0 loaded, 1 next), the bubble there going back to the pool;
		/// past the end of the queue it is added at the end.
		/// </summary>
		public void ReplaceBubbleInQueue(IBubble bubble, int index)
		{
			if (index < m_bubbles.Count)
			{
				PoolManager.PoolObject(m_bubbles[index].gameObject);
				m_bubbles[index] = bubble;
			}
			else
			{
				index = m_bubbles.Count;
				m_bubbles.Add(bubble);
			}
			bubble.gameObject.transform.SetParent(transform);
			bubble.gameObject.transform.position = SlotPosition(index);
			RaiseBubbleAdded(bubble);
		}

		/// <summary>
		/// Puts every waiting bubble on its slot at once.
		/// </summary>
		public void Reposition()
		{
			for (int i = 0; i < m_bubbles.Count; i++)
			{
				m_bubbles[i].gameObject.transform.position = SlotPosition(i);
			}
		}

		/// <summary>
		/// The bubbles slide in from the side to their slots.
		/// </summary>
		public void PlayIntro()
		{
			for (int i = 0; i < m_bubbles.Count; i++)
			{
				m_bubbles[i].gameObject.transform.position = SlotPosition(i) + m_introOffset;
			}
			StartCoroutine(MoveToSlots());
		}

		/// <summary>
		/// The launcher takes the loaded bubble to shoot it: out of the queue, one shot less.
		/// </summary>
		public IBubble TakeActiveBubble()
		{
			IBubble bubble = activeBubble;
			m_bubbles.RemoveAt(0);
			if (!m_isBubbleInfinite)
			{
				bubbleCount--;
			}
			return bubble;
		}

		private IBubble CreateBubble(int bubbleType)
		{
			GameObject bubbleObject = PoolManager.GetInstance(m_bubbleDatabase.GetBubblePrefab(bubbleType));
			bubbleObject.transform.SetParent(transform);
			IBubble bubble = bubbleObject.GetComponent<IBubble>();
			bubble.board = m_board;
			bubble.bubbleType = bubbleType;
			return bubble;
		}

		private void RaiseBubbleAdded(IBubble bubble)
		{
			if (BubbleAddedEvent != null)
			{
				BubbleAddedEvent(bubble);
			}
		}

		private BubbleColorMask NextColor()
		{
			if (bubblesGenerated < m_startingBubbles.Count && m_startingBubbles[bubblesGenerated] != BubbleColorMask.random)
			{
				return m_startingBubbles[bubblesGenerated];
			}
			float total = 0f;
			foreach (ColorWeightPair pair in m_colorWeights)
			{
				if (pair.color != BubbleColorMask.random && pair.weight > 0f)
				{
					total += pair.weight;
				}
			}
			float pick = UnityEngine.Random.Range(0f, total);
			BubbleColorMask color = BubbleColorMask.blue;
			foreach (ColorWeightPair pair in m_colorWeights)
			{
				if (pair.color != BubbleColorMask.random && pair.weight > 0f)
				{
					color = pair.color;
					pick -= pair.weight;
					if (pick < 0f)
					{
						break;
					}
				}
			}
			return color;
		}

		private Vector3 SlotPosition(int index)
		{
			return transform.position + m_slotOffset * index;
		}

		private IEnumerator MoveToSlots()
		{
			List<IBubble> moving = new List<IBubble>(m_bubbles);
			List<Vector3> from = moving.ConvertAll(b => b.gameObject.transform.position);
			float time = 0f;
			while (time < m_moveDuration)
			{
				yield return null;
				time += Time.deltaTime;
				for (int i = 0; i < moving.Count; i++)
				{
					int slot = m_bubbles.IndexOf(moving[i]);
					if (slot >= 0)
					{
						moving[i].gameObject.transform.position = Vector3.Lerp(from[i], SlotPosition(slot), Mathf.Clamp01(time / m_moveDuration));
					}
				}
			}
		}
	}
}
