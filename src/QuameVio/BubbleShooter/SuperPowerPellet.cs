/*
 * A board bubble whose floating state comes only from SetFloating, overriding the base isFloating,
 * and which applies its own art prefab each time it spawns.
 */
using UnityEngine;


namespace QuameVio.BubbleShooter
{
    public class SuperPowerPellet : BaseBubble
    {
        public const int LAYER_OFFSET = 777;
        public override bool isFloating
        {
            get
            {
                return m_isFloating;
            }
        }
                
        public void SetFloating(bool floating)
        {
            m_isFloating = floating;
        }

        public GameObject artPrefab = null;
        private bool m_isFloating;

        public override void OnSpawn()
        {
            base.OnSpawn();
            SetArt(this.artPrefab, this.artPlacement);


        }
    }
}
