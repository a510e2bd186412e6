/*
 * Specializes the championship shooter so the food to collect is big ghost boss centers. It counts
 * them as they are added to and removed from the board, and clears each segment by force-popping
 * everything left on it. Static lookups read per-boss rotation settings from level data that only
 * Load stores. Until Load has run, every lookup logs an error and returns Disabled or 1. Because
 * that field is static, the lookups always read whichever instance loaded last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.PacPop
{
    public class GhostAttackBubbleShooter : ChampionshipBubbleShooter
    {
        /// <summary>
        /// Big ghost centers currently counted as food. AddFoodIfFood appends to it,
        /// RemoveFoodIfFood removes from it, and areBubblesRotating scans it.
        /// </summary>
        private List<BubbleShooter.BigGhostBubbleCenter> BigGhostList = new List<BubbleShooter.BigGhostBubbleCenter>();

        /// <summary>
        /// Shared by all instances and by the static lookups; assigned only in Load.
        /// </summary>
        private static PacPopLevelData m_levelData = null;

        /// <summary>
        /// bossRadius 1, 2 and 3 select the small, medium and large boss. Valid rotation indexes
        /// start at the radius: 1–4 for small, 2–4 for medium and 3–4 for large. Any other pair
        /// returns Disabled, so radius 2 with index 1 gives Disabled. An empty stored name is
        /// replaced with Random_Once's name before conversion.
        /// </summary>
        public static GhostBossRotations GetBossRotationValue( int bossRadius, int rotationIndex  )
        {
            if (m_levelData == null)
            {
                Debug.LogError( "Level data not setup yet." );
                return GhostBossRotations.Disabled;
            }

            switch (bossRadius)
            {
                case 1: // Small Boss
                    switch (rotationIndex)
                    {
                        case 1:
                            if (string.IsNullOrEmpty( m_levelData.SmallBossRotation1))
                            {
                                Debug.LogWarning( "SmallBossRotation1 was not set. Using default" );
                                // The default is written back into the level data, so each empty
                                // field warns only once per loaded level.
                                m_levelData.SmallBossRotation1 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.SmallBossRotation1.ToEnum<GhostBossRotations>();
                        case 2:
                            if (string.IsNullOrEmpty( m_levelData.SmallBossRotation2))
                            {
                                Debug.LogWarning( "SmallBossRotation2 was not set. Using default" );
                                m_levelData.SmallBossRotation2 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.SmallBossRotation2.ToEnum<GhostBossRotations>();
                        case 3:
                            if (string.IsNullOrEmpty( m_levelData.SmallBossRotation3))
                            {
                                Debug.LogWarning( "SmallBossRotation3 was not set. Using default" );
                                m_levelData.SmallBossRotation3 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.SmallBossRotation3.ToEnum<GhostBossRotations>();
                        case 4:
                            if (string.IsNullOrEmpty( m_levelData.SmallBossRotation4 ))
                            {
                                Debug.LogWarning( "SmallBossRotation4 was not set. Using default" );
                                m_levelData.SmallBossRotation4 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.SmallBossRotation4.ToEnum<GhostBossRotations>();
                        default:
                            return GhostBossRotations.Disabled;
                    }

                case 2: // Medium Boss
                    switch (rotationIndex)
                    {
                        case 2:
                            if (string.IsNullOrEmpty( m_levelData.MediumBossRotation2 ))
                            {
                                Debug.LogWarning( "MediumBossRotation2 was not set. Using default" );
                                m_levelData.MediumBossRotation2 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.MediumBossRotation2.ToEnum<GhostBossRotations>();
                        case 3:
                            if (string.IsNullOrEmpty(m_levelData.MediumBossRotation3))
                            {
                                Debug.LogWarning( "MediumBossRotation3 was not set. Using default" );
                                m_levelData.MediumBossRotation3 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.MediumBossRotation3.ToEnum<GhostBossRotations>();
                        case 4:
                            if (string.IsNullOrEmpty(m_levelData.MediumBossRotation4))
                            {
                                Debug.LogWarning( "MediumBossRotation4 was not set. Using default" );
                                m_levelData.MediumBossRotation4 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.MediumBossRotation4.ToEnum<GhostBossRotations>();
                        default:
                            return GhostBossRotations.Disabled;
                    }

                case 3: // Large Boss
                    switch (rotationIndex)
                    {
                        case 3:
                            if (string.IsNullOrEmpty( m_levelData.BigBossRotation3))
                            {
                                Debug.LogWarning( "BigBossRotation3 was not set. Using default" );
                                m_levelData.BigBossRotation3 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.BigBossRotation3.ToEnum<GhostBossRotations>();
                        case 4:
                            if (string.IsNullOrEmpty( m_levelData.BigBossRotation4))
                            {
                                Debug.LogWarning( "BigBossRotation4 was not set. Using default" );
                                m_levelData.BigBossRotation4 = GhostBossRotations.Random_Once.ToString();
                            }
                            return m_levelData.BigBossRotation4.ToEnum<GhostBossRotations>();
                        default:
                            return GhostBossRotations.Disabled;
                    }
            }

            // Reached only when bossRadius is not 1, 2 or 3.
            return GhostBossRotations.Disabled;
        }

        /// <summary>
        /// Uses the same radius and index pairs as GetBossRotationValue but returns the stored ints
        /// directly, with no default for unset values. 1 is returned when no data is loaded or the
        /// pair does not match, for example radius 3 with index 2.
        /// </summary>
        public static int GetBossRotationHowManyValue( int bossRadius, int rotationIndex )
        {
            if (m_levelData == null)
            {
                Debug.LogError( "Level data not setup yet." );
                return 1;
            }

            switch (bossRadius)
            {
                case 1: // Small Boss
                    switch (rotationIndex)
                    {
                        case 1:
                            return m_levelData.SmallBossRotationHowMuch1;
                        case 2:
                            return m_levelData.SmallBossRotationHowMuch2;
                        case 3:
                            return m_levelData.SmallBossRotationHowMuch3;
                        case 4:
                            return m_levelData.SmallBossRotationHowMuch4;
                        default:
                            return 1;
                    }

                case 2: // Medium Boss
                    switch (rotationIndex)
                    {
                        case 2:
                            return m_levelData.MedBossRotationHowMuch2;
                        case 3:
                            return m_levelData.MedBossRotationHowMuch3;
                        case 4:
                            return m_levelData.MedBossRotationHowMuch4;
                        default:
                            return 1;
                    }

                case 3: // Large Boss
                    switch (rotationIndex)
                    {
                        case 3:
                            return m_levelData.BigBossRotationHowMuch3;
                        case 4:
                            return m_levelData.BigBossRotationHowMuch4;
                        default:
                            return 1;
                    }
            }

            return 1;
        }

        /// <summary>
        /// Mirrors GetBossRotationHowManyValue for the how-often settings, with the same valid
        /// pairs and the same fallback of 1.
        /// </summary>
        public static int GetBossRotationHowOftenValue( int bossRadius, int rotationIndex )
        {
            if (m_levelData == null)
            {
                Debug.LogError( "Level data not setup yet." );
                return 1;
            }

            switch (bossRadius)
            {
                case 1: // Small Boss
                    switch (rotationIndex)
                    {
                        case 1:
                            return m_levelData.SmallBossRotationHowOften1;
                        case 2:
                            return m_levelData.SmallBossRotationHowOften2;
                        case 3:
                            return m_levelData.SmallBossRotationHowOften3;
                        case 4:
                            return m_levelData.SmallBossRotationHowOften4;
                        default:
                            return 1;
                    }

                case 2:
                    switch (rotationIndex)
                    {
                        case 2:
                            return m_levelData.MedBossRotationHowOften2;
                        case 3:
                            return m_levelData.MedBossRotationHowOften3;
                        case 4:
                            return m_levelData.MedBossRotationHowOften4;
                        default:
                            return 1;
                    }

                case 3: // Large Boss
                    switch (rotationIndex)
                    {
                        case 3:
                            return m_levelData.BigBossRotationHowOften3;
                        case 4:
                            return m_levelData.BigBossRotationHowOften4;
                        default:
                            return 1;
                    }
            }

            return 1;
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// The base load runs first. The data is then kept both in the static field for the lookups
        /// and in the PacPopLevelData property. If levelData is not PacPopLevelData, the "as" cast
        /// leaves both null, and the lookups then report that level data is not set up.
        /// </summary>
        public override void Load(BubbleShooter.ILevelData levelData)
        {
            base.Load(levelData);
            m_levelData = levelData as PacPopLevelData;
            PacPopLevelData = levelData as PacPopLevelData;
        }

        /// <summary>
        /// Before the next segment, pops every bubble still on the board. Multi-hit wildcards are
        /// force-popped whatever their state. Other bubbles are skipped if already scheduled,
        /// dropped or popped, are unlocked until poppable, and are then popped. Super chomp bubbles
        /// take PopWithoutActivating rather than Pop.
        /// </summary>
        protected override IEnumerator NextSegmentSequence()
        {
            // Pop all remaining bubbles
            foreach (var bubble in board.cells)
            {
                if (bubble != null)
                {
                    var multiHitBubble = bubble as MultiHitWildcardBubble;
                    if (multiHitBubble != null)
                    {
                        multiHitBubble.ForcePop();
                    }
                    else if (!bubble.isScheduledToPop && !bubble.isDropped && !bubble.isPopped)
                    {
                        // Locks are removed one call at a time until the bubble is poppable. The
                        // loop breaks once the counter passes 10, after the eleventh RemoveLock.
                        // The bubble is still popped after a break, even if it is not yet
                        // poppable.
                        var lockCounter = 0;
                        while (!bubble.isPoppable)
                        {
                            bubble.RemoveLock(false);

                            lockCounter += 1;
                            if (lockCounter > 10)
                            {
                                Debug.LogWarning(
                                    $"[ChampionShipBubbleShooter] Preventing a possible infinite loop with bubble: {bubble.gameObject.name}");
                                break;
                            }
                        }
                        BubbleShooter.SuperChompBubble superChompBubble = bubble as BubbleShooter.SuperChompBubble;
                        if( superChompBubble != null )
                        {
                            superChompBubble.PopWithoutActivating();
                        }
                        else
                        {
                            bubble.Pop();
                        }
                    }
                }
            }

            // A fixed 1.1 s pause gives the pops time to play before the sequence ends.
            yield return new WaitForSeconds(1.1f);
        }

        /// <summary>
        /// Does nothing while ReplacingBubbles is set, and only BigGhostBubbleCenter counts as
        /// food. useDisplay picks which counters grow: true raises FoodCount and FoodCountMax,
        /// false raises the segment pair. For example, two ghosts added with useDisplay false raise
        /// FoodCountSegment and FoodCountMaxSegment by 2 each and leave FoodCount unchanged.
        /// </summary>
        protected override void AddFoodIfFood(BubbleShooter.IBubble bubble, bool useDisplay)
        {
            if (ReplacingBubbles)
                return;

            var bigGhost = bubble as BubbleShooter.BigGhostBubbleCenter;
            if (bigGhost != null)
            {
                BigGhostList.Add(bigGhost);
                if (useDisplay)
                {
                    FoodCount++;
                    FoodCountMax++;
                }
                else
                {
                    FoodCountMaxSegment++;
                    FoodCountSegment++;
                }
            }
        }

        /// <summary>
        /// Unlike adding, removal always lowers both the segment count and the overall count, then
        /// glows the HUD icon. List.Remove drops only the first matching entry.
        /// </summary>
        protected override void RemoveFoodIfFood(BubbleShooter.IBubble bubble)
        {
            if (ReplacingBubbles)
                return;

            var bigGhost = bubble as BubbleShooter.BigGhostBubbleCenter;
            if (bigGhost != null)
            {
                BigGhostList.Remove(bigGhost);
                FoodCountSegment--;
                FoodCount--;
                HudInstance.PlayHudIconGlowEffectForFlyTo();
            }
        }

        /// <summary>
        /// After the base second-chance sequence finishes, the shooter moves straight on if the
        /// segment already counts as clear.
        /// </summary>
        protected override IEnumerator SecondChanceSequence(int quantity)
        {
            yield return base.SecondChanceSequence(quantity);

            if (IsSegmentClear())
            {
                LoadNextSegment();
            }
        }

        /// <summary>
        /// True as soon as any tracked big ghost reports rotating bosses. An empty list gives
        /// false.
        /// </summary>
        public bool areBubblesRotating
        {
            get
            {
                for( int index = 0; index < BigGhostList.Count; index++ )
                {
                    if(BigGhostList[index].AreBossBubblesRotating() )
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
