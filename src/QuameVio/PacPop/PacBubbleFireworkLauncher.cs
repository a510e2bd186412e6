/*
 * Tracks bubbles launched by the base firework launcher until their pop ends, so callers can ask
 * whether any are still popping, and it spawns pooled score text effects. Launch and pop-end
 * events feed the active list while the component is enabled, and each launched bubble also has
 * its own pop sound cleared. For bubbles of the base bubble type, a scheduled pop waits on an
 * override flag, removes the physics body and pops the bubble directly.
 */
using QuameVio.BubbleShooter;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.PacPop
{
	public class PacBubbleFireworkLauncher : BubbleFireworkLauncher
	{
		public bool areBubblesPopping
		{
			get{ return m_activeBubbles.Count > 0; }
		}

		[SerializeField] private GameObject scoreTextEffectPrefab = null;
		private List<IBubble> m_activeBubbles;

		protected override IEnumerator SchedulePop(IBubble bubble, float delay)
		{
			BaseBubble baseBubble = bubble as BaseBubble;
			if (baseBubble != null)
			{
				// Checks once per frame until the override flag clears, then goes on to pop.
				while (baseBubble.PopAfterDropConditionOverride)
					yield return null;

				// The handler is attached before Pop is called, so it is in place when the pop
				// begins.
				bubble.PopEndEvent += OnBubblePopped;

					Destroy(bubble.gameObject.GetComponent<Rigidbody2D>());

				bubble.Pop();
			}
			else
			{
				yield return base.SchedulePop(bubble, delay);
			}
		}//~func

		private void Start()
		{
			// The list is created in Start, so both it and areBubblesPopping can be used only
			// after Start has run.
			m_activeBubbles = new List<IBubble>();
		}

		private void OnEnable()
		{
			BubbleLaunchedEvent += HandleBubbleLaunched;
			BubblePopEndedEvent += HandleBubblePopEnd;
		}


		/// <summary>
		/// Unsubscribes on disable; OnEnable subscribes again, so a re-enabled launcher keeps
		/// tracking launches and pop ends.
		/// </summary>
		private void OnDisable()
		{

			BubblePopEndedEvent -= HandleBubblePopEnd;
			BubbleLaunchedEvent -= HandleBubbleLaunched;

		}


		void HandleBubblePopEnd( IBubble bubble )
		{
			m_activeBubbles.Remove( bubble );
		}//~func

		void HandleBubbleLaunched(IBubble bubble)
        {
			//Keep track of bubbles that have not finished popping.
			m_activeBubbles.Add(bubble);

			//Silence all bubbles from activating their locally defined sfx.
			BaseBubble defaultBubble = bubble as BaseBubble;
			if (defaultBubble != null)
				defaultBubble.popSfx = null;
        }


		protected IScoreTextEffect SpawnScoreAtPosition(int score, Vector3 position)
		{
		if (scoreTextEffectPrefab == null)
			return null;

		GameObject scoreTextEffectGO = PoolManager.GetInstance(scoreTextEffectPrefab);
		IScoreTextEffect scoreTextEffect = scoreTextEffectGO.GetComponent<IScoreTextEffect>();
		scoreTextEffectGO.transform.position = position;
		scoreTextEffect.AnimationEndEvent += OnScoreTextEffectFinished;
		scoreTextEffect.Play();
		scoreTextEffect.score = score;
		return scoreTextEffect;
		}//~func
		void OnScoreTextEffectFinished( IScoreTextEffect scoreTextEffect )
		{
			// Unsubscribing first keeps a reused pooled effect from calling this handler twice.
			scoreTextEffect.AnimationEndEvent -= OnScoreTextEffectFinished;
			PoolManager.PoolObject( ( scoreTextEffect as IPoolable ).gameObject );
		}//~func
	}//~cls
}//~ns
