/*
 * A super bubble that, when activated or touched while poppable, grabs poppable bubbles from the
 * rows around it and schedules their pops staggered by column distance. Each grabbed bubble goes
 * into m_bubblesToPop with a PopEvent subscription; OnBubblePopEnded unsubscribes and removes it,
 * and once the set is empty collapse is marked done. Its own pop coroutine plays the pop effect,
 * waits for that set to drain and, if TriggedByMagicBubble was called first, invokes the stored
 * callback. OnDespawn clears the magic bubble state for the next spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using QuameVio.BubbleShooter;
using QuameVio;
namespace QuameVio.PacPop

{
    public class SplitChompSuper : BaseBubble, IHandleBubbleTouchBeforeActivation
    {
        [Header("Fields specific to this super")]
        [SerializeField]
        private GameObject artPrefab;
        [SerializeField]
        private AudioClip HorizontalSuperSFX;
        /// <summary>
        /// Exposed through IsMagicBubbleTriggered; separate from m_triggeredByMagicBubble, which
        /// alone gates the callback in the pop sequence.
        /// </summary>
        private bool m_isMagicBubbleTriggered;
        /// <summary>
        /// Set by CollapseAndCleanup and reset to false on each spawn.
        /// </summary>
        private bool isDoneCollapsing;
        private bool m_triggeredByMagicBubble;

        /// <summary>
        /// Invoked at the end of PopAnimationSequence when m_triggeredByMagicBubble is set; cleared
        /// on despawn.
        /// </summary>
        private Action m_magicBubbleCallback;

        /// <summary>
        /// A set, so a bubble grabbed twice is scheduled once; the pop sequence waits until it is
        /// empty.
        /// </summary>
        private HashSet<IBubble> m_bubblesToPop = new HashSet<IBubble>();

        private List<IBubble> m_bubblesToHold = new List<IBubble>();
        [SerializeField]
        private float m_startDelay = 0.1f;
        [SerializeField]
        private float m_intervalDelay = 0.1f;

        //Activate behavior for this super. Pops the bubbles in up to two of the rows around this bubble.
        public override void Activate()
        {
            if(HorizontalSuperSFX)
            {
                AudioManager.instance.PlaySoundEffect(HorizontalSuperSFX);
            }
            isAnchor = true;

            // rowCount only counts rows that yielded at least one poppable bubble; once two such
            // rows are found the scan stops, so when the row above and this row both yield
            // bubbles the row below is not grabbed.
            int rowCount = 0;
            bool rowAdded = false;
            // For a super at row 5 this visits rows 4, 5 and 6, each across columns 0 to
            // colCount-1.
            for (int i = row - 1; i <= row + 1; i++)
            {
                rowAdded = false;
                for (int j = 0; j < board.colCount; j++)
                {
                    bool addedRow = false;
                    GrabBubbles(board.GetCells(j, i), out addedRow);
                    // One poppable cell is enough to count the whole row as yielding.
                    rowAdded = rowAdded || addedRow;
                }
                if (rowAdded)
                {
                    rowCount++;
                    if (rowCount >= 2)
                        break;
                }
            }
            // Fewer than two yielding rows only logs; whatever was grabbed is still popped.
            if (rowCount != 2)
            {
                QuameVioLogger.LogWarning("[SplitChompSuper] Split Chomp was not able to grab two rows of bubbles: " + rowCount);
            }
            foreach (var item in m_bubblesToPop)
            {
                // Multi-hit wildcards are cut to one remaining life before their pop is scheduled.
                var t_multiHitBubble = item as MultiHitWildcardBubble;
                if(t_multiHitBubble)
                {
                    t_multiHitBubble.LivesLeft = 1;
                }
                // A moving steel bubble also unlocks its affectedBubble and gives it the same
                // delay, then is scheduled itself below.
                if(item as MovingSteelBubble)
                {
                    QuameVioLogger.Log("Hit moving steel with Horizontal super.");
                    (item as MovingSteelBubble).affectedBubble.RemoveLock();
                    (item as MovingSteelBubble).affectedBubble.SchedulePop((Mathf.Abs(col - (item.col)) - 1) * m_intervalDelay + m_startDelay);

                }
                // Delay is (column distance - 1) * m_intervalDelay + m_startDelay; with defaults,
                // 3 columns away gives 0.3 s, a neighbor 0.1 s, and the same column 0 s.
                item.SchedulePop((Mathf.Abs(col - (item.col)) - 1) * m_intervalDelay + m_startDelay);
            }
            // Only after every target is scheduled does the super schedule its own pop and run the
            // base activation.
            SchedulePop();
            base.Activate();
        }


        //Indicates whether this super's activation was caused by a MagicBubble, used by Ejectors to propogate or eject bubble effect.
        public bool IsMagicBubbleTriggered
        {
            get { return this.m_isMagicBubbleTriggered; }
            set { this.m_isMagicBubbleTriggered = value; }
        }

        //Grab bubbles.
        public void GrabBubbles(List<IBubble> bubblesToGrab, out bool rowAdded)
        {
            // Ends true when at least one bubble in the list is non-null, poppable and not this
            // super.
            rowAdded = false;
            if (bubblesToGrab != null && bubblesToGrab.Count > 0)
            {
                for (int i = 0; i < bubblesToGrab.Count; i++)
                {

                    IBubble bubble = bubblesToGrab[i];
                    // The Equals check skips the super itself, which sits in the middle row it
                    // scans.
                    if (bubble != null && bubble.isPoppable && !this.Equals(bubble))
                    {
                        m_bubblesToPop.Add(bubble);
                        // The handler later removes this bubble from the set when its pop ends.
                        bubble.PopEvent += OnBubblePopEnded;
                        rowAdded = true;
                    }
                }
            }
        }

        //Handle PopEvent. This will be called when a bubble in the affected Board's bubble's row ends its pop animation.
        public virtual void OnBubblePopEnded(IBubble bubble)
        {
            bubble.PopEvent -= OnBubblePopEnded;
            if (m_bubblesToPop.Contains(bubble))
            {
                m_bubblesToPop.Remove(bubble);
            }

			// With three grabbed bubbles, the third pop ending empties the set and calls
			// CollapseAndCleanup.
			if ( m_bubblesToPop.Count == 0 )
			{
                CollapseAndCleanup();
			}
        }

        public void CollapseAndCleanup()
        {
            isDoneCollapsing = true;
        }

        public virtual void OnBubbleTouchBeforeActivation(IBubble bubble)
        {
            // A non-poppable super ignores the touch; otherwise the touch activates it at once.
            if (!isPoppable)
                return;
            Activate();
        }

        protected override IEnumerator PopAnimationSequence()
        {
            // Without a pop effect prefab the sequence ends here, skipping the wait on grabbed
            // bubbles and the magic bubble callback.
            if (popEffectPrefab == null)
                yield break;
            GameObject popEffect = PoolManager.GetInstance(popEffectPrefab);
            popEffect.transform.parent = gameObject.transform;
            popEffect.transform.localPosition = Vector3.zero;
            popEffect.transform.localScale = Vector3.one;
            popEffect.transform.localRotation = Quaternion.identity;

            if (row != -1 && col != -1 && !isDropped)
            {
                // On the board, the effect is moved under the bubble container so it no longer
                // follows this bubble.
                popEffect.transform.parent = board.bubbleContainer;
            }

            // We don't want to trigger any more events when pop is triggered.
            collider2d.enabled = false;

            // Since we are popping, disable bubble art. Pop effects will supplant main art.
            if (bubbleArt != null)
            {
                bubbleArt.SetActive(false);
                // The trail particle drives the wait below; art particles are muted meanwhile and
                // re-enabled after.
                ParticleSystem trailParticle = popEffect.GetComponentInChildren<ParticleSystem>();
                trailParticle.Play(true);

                ParticleSystem[] particles = bubbleArt.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].SetEmissionEnabled(false);
                }


                //Play pop effects.
                yield return new WaitForSeconds(0.0f);

                // You better factor in the pop effect duration here!
                float elapsedTime = 0.0f;
                // Waits frame by frame until the trail stops playing or is destroyed.
                while (trailParticle && trailParticle.isPlaying)
                {
                    elapsedTime += Time.deltaTime;
                    yield return null;
                }

                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].SetEmissionEnabled(true);
                }

                //Cleanup pop effect container.
                if (popEffect != null)
                {
                    PoolManager.PoolObject(popEffect);
                }
            }
            else
            {
                QuameVioLogger.LogWarning("Bubble " + name + " has no art!");
                PoolManager.PoolObject(popEffect);
            }

            // Holds the coroutine until every grabbed bubble has reported its pop end.
            while (m_bubblesToPop.Count > 0)
            {
                yield return null;
            }

            // Only the magic bubble path calls CollapseAndCleanup here and then the stored
            // callback.
            if(m_triggeredByMagicBubble)
            {
                CollapseAndCleanup();
                m_magicBubbleCallback();
            }
        }

        //Reset parameters
        public override void OnSpawn()
        {
            base.OnSpawn();
            SetArt();
            // Cleared on each spawn so a reused instance starts not collapsed.
            isDoneCollapsing = false;
        }

        //Reset parameters
        public override void OnDespawn()
        {
            // Cleared before base despawn so a reused instance does not call a callback from its
            // last use.
            IsMagicBubbleTriggered = false;
            m_triggeredByMagicBubble = false;
            m_magicBubbleCallback = null;
            base.OnDespawn();
        }

        /// <summary>
        /// Must be called before the pop sequence reaches its end for the callback to run.
        /// </summary>
        public void TriggedByMagicBubble(Action callback)
        {
            m_triggeredByMagicBubble = true;
            m_magicBubbleCallback = callback;
        }

        //Set art for this bubble.
        private void SetArt()
        {
            SetArt(this.artPrefab, this.artPlacement);
        }

        public override void HandleOnScreenExit()
        {
            bubbleArt.SetActive(false);
            base.HandleOnScreenExit();
        }
    }
}
