using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Base of every bubble, kept in the PoolManager. Pop raises PopEvent and plays the pop;
	/// PopEndEvent follows when that is over (whoever listens puts it back in the pool). Drop
	/// raises DropEvent, and the bubble falls and goes back to the pool by itself. Taking it off
	/// the board is left to the listeners (the shooter). A locked bubble (AddLock) does not pop
	/// until its locks are removed.
	/// </summary>
	public class BaseBubble : MonoBehaviour, IBubble, IPoolable
	{
		/// <summary>
		/// Raised by Activate: the bubble's special effect has fired.
		/// </summary>
		public event Action<IBubble> ActivateEvent;
		public event Action<IBubble> PopEvent;
		public event Action<IBubble> PopEndEvent;
		public event Action<IBubble> DropEvent;

		private const float GRAVITY = 30f;
		private static int s_nextId;

		[SerializeField]
		private Transform m_artPlacement;
		[SerializeField]
		private GameObject m_popEffectPrefab;
		[SerializeField]
		private AudioClip m_popSfx;
		[SerializeField]
		private int m_popScore = 10;
		[SerializeField]
		private float m_popDuration = 0.2f;
		[SerializeField]
		private float m_fallDuration = 1.5f;

		private Collider2D m_collider2d;
		private BubbleColorMask m_bubbleColorMask;
		private int m_layer;
		private int m_lockCount;
		private bool m_popBySuper;

		public GameObject prefab { get; set; }
		public Board board { get; set; }
		public int id { get; private set; }
		public int bubbleType { get; set; }
		public int MiscId { get; set; }
		public int col { get; set; }
		public int row { get; set; }
		public GameObject bubbleArt { get; private set; }
		public bool isAnchor { get; set; }
		public bool isDropped { get; private set; }
		public bool isPopped { get; private set; }
		public bool isScheduledToPop { get; private set; }
		/// <summary>
		/// The art's animator is switched off when the art is hidden by the pop.
		/// </summary>
		public bool disableAnimatorOnHide { get; set; }
		public virtual bool PopAfterDropConditionOverride { get; set; }

		public Transform artPlacement { get { return m_artPlacement; } }
		public GameObject popEffectPrefab { get { return m_popEffectPrefab; } }

		public AudioClip popSfx
		{
			get { return m_popSfx; }
			set { m_popSfx = value; }
		}

		public int popScore
		{
			get { return m_popScore; }
			set { m_popScore = value; }
		}

		public Collider2D collider2d
		{
			get
			{
				if (m_collider2d == null)
				{
					m_collider2d = GetComponent<Collider2D>();
				}
				return m_collider2d;
			}
		}

		public virtual BubbleColorMask bubbleColorMask
		{
			get { return m_bubbleColorMask; }
			set { m_bubbleColorMask = value; }
		}

		/// <summary>
		/// The board layer the bubble was last set on.
		/// </summary>
		public virtual int layer { get { return m_layer; } }

		/// <summary>
		/// True for bubbles that sit as an extra layer over a cell.
		/// </summary>
		public virtual bool isLayer { get { return false; } }

		/// <summary>
		/// On the board but no longer joined to the ceiling.
		/// </summary>
		public virtual bool isFloating
		{
			get { return board != null && board.IsFloating(this); }
		}

		public bool isPoppable { get { return m_lockCount <= 0; } }

		/// <summary>
		/// Called by the board when it puts the bubble on a layer.
		/// </summary>
		public void SetBoardLayer(int boardLayer)
		{
			m_layer = boardLayer;
		}

		public void AddLock()
		{
			m_lockCount++;
		}

		/// <summary>
		/// Removes one lock, or every lock when forced.
		/// </summary>
		public void RemoveLock(bool force = false)
		{
			m_lockCount = force ? 0 : Math.Max(0, m_lockCount - 1);
		}

		public virtual void Activate()
		{
			RaiseActivateEvent();
		}

		public void RaiseActivateEvent()
		{
			if (ActivateEvent != null)
			{
				ActivateEvent(this);
			}
		}

		/// <summary>
		/// Pops now unless locked or already gone: PopEvent, then the pop sequence and PopEndEvent.
		/// </summary>
		public virtual void Pop()
		{
			if (isPopped || !isPoppable)
			{
				return;
			}
			isPopped = true;
			isScheduledToPop = false;
			if (m_popSfx != null)
			{
				AudioManager.instance.PlaySoundEffect(m_popSfx);
			}
			if (PopEvent != null)
			{
				PopEvent(this);
			}
			StartCoroutine(PopSequence());
		}

		private IEnumerator PopSequence()
		{
			yield return StartCoroutine(PopAnimationSequence());
			if (PopEndEvent != null)
			{
				PopEndEvent(this);
			}
		}

		/// <summary>
		/// Hides the art, turns the collider off and shows the pooled pop effect where the bubble was.
		/// </summary>
		protected virtual IEnumerator PopAnimationSequence()
		{
			if (collider2d != null)
			{
				collider2d.enabled = false;
			}
			if (bubbleArt != null)
			{
				Animator animator = bubbleArt.GetComponentInChildren<Animator>();
				if (disableAnimatorOnHide && animator != null)
				{
					animator.enabled = false;
				}
				bubbleArt.SetActive(false);
			}
			if (m_popEffectPrefab != null)
			{
				GameObject popEffect = PoolManager.GetInstance(m_popEffectPrefab);
				popEffect.transform.position = transform.position;
			}
			yield return new WaitForSeconds(m_popDuration);
		}

		public void SchedulePop(float delay = 0f)
		{
			if (isPopped || isScheduledToPop)
			{
				return;
			}
			isScheduledToPop = true;
			StartCoroutine(PopAfter(delay));
		}

		/// <summary>
		/// A pop caused by a super: it goes through locks.
		/// </summary>
		public void SchedulePopBySuper(float delay = 0f)
		{
			m_popBySuper = true;
			SchedulePop(delay);
		}

		private IEnumerator PopAfter(float delay)
		{
			yield return new WaitForSeconds(delay);
			if (!isScheduledToPop || isPopped || isDropped)
			{
				yield break;
			}
			if (m_popBySuper)
			{
				RemoveLock(true);
			}
			isScheduledToPop = false;
			Pop();
		}

		/// <summary>
		/// Falls off the board: DropEvent, then it falls (its collider still on, so the pachinko
		/// field's ghosts and zones see it) and goes back to the pool.
		/// </summary>
		public virtual void Drop()
		{
			if (isDropped || isPopped)
			{
				return;
			}
			isDropped = true;
			isScheduledToPop = false;
			if (DropEvent != null)
			{
				DropEvent(this);
			}
			StartCoroutine(Fly(new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(0f, 2f)), m_fallDuration));
		}

		/// <summary>
		/// Sent up by the end-of-level fireworks; it arcs and falls until popped.
		/// </summary>
		public virtual void Launch()
		{
			PopAfterDropConditionOverride = false;
			if (collider2d != null)
			{
				collider2d.enabled = false;
			}
			StartCoroutine(Fly(new Vector2(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(10f, 14f)), m_fallDuration * 2f));
		}

		private IEnumerator Fly(Vector2 velocity, float duration)
		{
			float time = 0f;
			while (time < duration && !isPopped)
			{
				yield return null;
				float dt = Time.deltaTime;
				time += dt;
				velocity.y -= GRAVITY * dt;
				Vector3 p = transform.position;
				transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
			}
			if (!isPopped)
			{
				HandleOnScreenExit();
			}
		}

		/// <summary>
		/// The bubble has left the screen: back to the pool.
		/// </summary>
		public virtual void HandleOnScreenExit()
		{
			PoolManager.PoolObject(gameObject);
		}

		/// <summary>
		/// Instantiates the art (from the pool) under the placement as bubbleArt, returning the art
		/// it had to the pool.
		/// </summary>
		protected virtual void SetArt(GameObject artPrefab, Transform artPlacement)
		{
			if (bubbleArt != null)
			{
				PoolManager.PoolObject(bubbleArt);
			}
			bubbleArt = PoolManager.GetInstance(artPrefab);
			bubbleArt.transform.SetParent(artPlacement);
			bubbleArt.transform.localPosition = Vector3.zero;
			bubbleArt.transform.localScale = Vector3.one;
		}

		public virtual void OnSpawn()
		{
			id = ++s_nextId;
			col = -1;
			row = -1;
			if (collider2d != null)
			{
				collider2d.enabled = true;
			}
		}

		/// <summary>
		/// Resets the bubble for its next use: art back to the pool, off every board and listener.
		/// </summary>
		public virtual void OnDespawn()
		{
			if (bubbleArt != null)
			{
				Animator animator = bubbleArt.GetComponentInChildren<Animator>();
				if (animator != null)
				{
					animator.enabled = true;
				}
				PoolManager.PoolObject(bubbleArt);
				bubbleArt = null;
			}
			board = null;
			col = -1;
			row = -1;
			m_layer = 0;
			m_lockCount = 0;
			m_popBySuper = false;
			isAnchor = false;
			isPopped = false;
			isDropped = false;
			isScheduledToPop = false;
			MiscId = 0;
			ActivateEvent = null;
			PopEvent = null;
			PopEndEvent = null;
			DropEvent = null;
		}

		GameObject IPoolable.gameObject
		{
			get { return gameObject; }
		}

		/// <summary>
		/// Level-data key -> property name of what a bubble entry may set; subclasses add their own.
		/// </summary>
		protected virtual Dictionary<string, string> KeyAndPropertyNameMapping()
		{
			Dictionary<string, string> mapping = new Dictionary<string, string>();
			mapping.Add("color", "bubbleColorMask");
			return mapping;
		}

		/// <summary>
		/// Reads a bubble entry of the level (a JSON object) and sets, through their setters, the
		/// properties its keys map to (KeyAndPropertyNameMapping); enums are read by name.
		/// </summary>
		public void LoadBubbleData(string bubbleData)
		{
			if (string.IsNullOrEmpty(bubbleData))
			{
				return;
			}
			JObject data = JObject.Parse(bubbleData);
			foreach (KeyValuePair<string, string> pair in KeyAndPropertyNameMapping())
			{
				JToken value;
				if (data.TryGetValue(pair.Key, out value))
				{
					PropertyInfo property = GetType().GetProperty(pair.Value);
					property.SetValue(this, value.ToObject(property.PropertyType));
				}
			}
		}
	}
}
