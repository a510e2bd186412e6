using System.Collections.Generic;
using UnityEngine;
using QuameVio.PacPop;

namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// Centre of a ghost boss, the food of a ghost-attack level. The boss body fills the rings
    /// inside its radius (1 small: the centre alone, 2 medium, 3 large); every ring from the
    /// radius out to MAX_ROTATION_RING gets a BossRotationManager, set up from the level at each
    /// turn start and turned at each turn end.
    /// </summary>
    public class BigGhostBubbleCenter : BaseBubble, IHandleTurnStart, IHandleTurnEnd
    {
        public const int MAX_ROTATION_RING = 4;

        [SerializeField]
        private int m_bossRadius = 1;

        private List<BossRotationManager> m_rotationManagers = new List<BossRotationManager>();

        public int bossRadius
        {
            get { return m_bossRadius; }
            set { m_bossRadius = value; }
        }

        public bool AreBossBubblesRotating()
        {
            foreach (BossRotationManager manager in m_rotationManagers)
            {
                if (manager.IsActive)
                {
                    return true;
                }
            }

            return false;
        }

        public void OnTurnStart()
        {
            GridPosition center = new GridPosition(col, row);
            for (int ring = bossRadius; ring <= MAX_ROTATION_RING; ring++)
            {
                int index = ring - bossRadius;
                if (index >= m_rotationManagers.Count)
                {
                    m_rotationManagers.Add(gameObject.AddComponent<BossRotationManager>());
                }

                m_rotationManagers[index].TurnStart(ring,
                    GhostAttackBubbleShooter.GetBossRotationValue(bossRadius, ring),
                    GhostAttackBubbleShooter.GetBossRotationHowManyValue(bossRadius, ring),
                    GhostAttackBubbleShooter.GetBossRotationHowOftenValue(bossRadius, ring),
                    board, center);
            }
        }

        public void OnTurnEnd()
        {
            if (isPopped || isDropped || isScheduledToPop)
                return;

            GridPosition center = new GridPosition(col, row);
            foreach (BossRotationManager manager in m_rotationManagers)
            {
                manager.TurnEnd(board, center);
            }
        }

        public override void OnDespawn()
        {
            // A pooled centre starts its next boss with fresh turn counters.
            foreach (BossRotationManager manager in m_rotationManagers)
            {
                Destroy(manager);
            }
            m_rotationManagers.Clear();

            base.OnDespawn();
        }

        protected override Dictionary<string, string> KeyAndPropertyNameMapping()
        {
            var dict = base.KeyAndPropertyNameMapping();
            dict.Add("bossRadius", PropertyHelper<BigGhostBubbleCenter>.GetProperty(x => x.bossRadius).Name);
            return dict;
        }
    }
}
