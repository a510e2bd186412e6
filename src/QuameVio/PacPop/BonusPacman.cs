/*
 * Pac-Man that follows a path in the bonus level, shows a bone animation and reports its progress
 * to the HUD. Start builds one animation instance under m_boneAnimTransform and plays it.
 * FixedUpdate restarts the animation whenever it stops and sends the wave count and path progress
 * to UpdatePacman. OnDespawn stops movement through canMove, and OnDestroy removes the animation
 * instance.
 */
using System;
using UnityEngine;
using SmoothMoves;
using QuameVio.BubbleShooter;


namespace QuameVio.PacPop
{
    // Helper Class for the Bonus Level ----------
    public class BonusPacman : MoveOnPath, IPoolable
    {   
        #region KEY_VALUE_PROPERTIES

        [SerializeField]
        private Transform m_boneAnimTransform;

        [SerializeField]
        private BoneAnimation m_boneAnimPrefab;
            
        #endregion

        #region IPoolable

        public GameObject prefab { get; set; }

        #endregion
        
        [NonSerialized]
        public GameplayHUDPacAttack m_pacAttackHUD;

        [NonSerialized]
        public int m_waveCount;

        private BoneAnimation m_boneAnimInstance;
        private void Start()
        {
            CreateBoneAnimation();
            m_boneAnimInstance.Play();
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
            canMove = false;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (m_boneAnimInstance != null &&
                m_boneAnimInstance.isPlaying == false)
            {
                m_boneAnimInstance.Play();
            }

            if (m_pacAttackHUD != null) {
                // InverseLerp gives a fraction clamped to 0..1; with maxCount 200 and counter 50
                // it sends 0.25.
                m_pacAttackHUD.UpdatePacman(m_waveCount, Mathf.InverseLerp(0, maxCount, counter));
            }
        }

        void OnDestroy ()
		{
			DestroyBoneAnimation();
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			// Unity appends "(Clone)" to instantiated copies, so this matches copies of an object
			// named BonusPelletOnBoard and returns them to the pool.
			if(other.gameObject.name == "BonusPelletOnBoard(Clone)")
			{
				PoolManager.PoolObject(other.gameObject);
			}
		}

		private void DestroyBoneAnimation ()
		{
			if (m_boneAnimInstance != null) {
				Destroy(m_boneAnimInstance.gameObject);
				m_boneAnimInstance = null;
			}
		}

		private void CreateBoneAnimation () {
			// Destroying first keeps at most one instance alive; the new copy takes the layer of
			// the transform it is parented to.
			DestroyBoneAnimation();

			if (m_boneAnimInstance == null) {
				m_boneAnimInstance = Instantiate<BoneAnimation>(m_boneAnimPrefab);
				m_boneAnimInstance.transform.ParentToAndReset(m_boneAnimTransform);
				m_boneAnimInstance.gameObject.layer = m_boneAnimTransform.gameObject.layer;
			}
		}


    }
}
