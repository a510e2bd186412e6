using System;
using UnityEngine;
using QuameVio.BubbleShooter;

namespace QuameVio.PacPop
{
	/// <summary>
	/// A coloured food bubble holding a pet. Popped, it asks where to fly (RequestFlyToPosition)
	/// and sends a fly-to effect there, while the shooter hands it a pet icon that walks to the
	/// pets' drop zone.
	/// </summary>
	public class PacFoodBubble : FoodBubble
	{
		public event Action<PacFoodBubble> RequestFlyToPosition;

		[SerializeField]
		private GameObject m_freePetPrefab;
		[SerializeField]
		private GameObject m_flyToEffectPrefab;

		private PacFriendGround m_groundPet;

		public Vector3 FlyToPosition { get; set; }
		public Action FlyToCallback { get; set; }

		public override void OnSpawn()
		{
			base.OnSpawn();
			m_groundPet = null;
		}

		/// <summary>
		/// The pet in the new art starts its idle.
		/// </summary>
		protected override void SetArt(GameObject artPrefab, Transform artPlacement)
		{
			base.SetArt(artPrefab, artPlacement);
			if (PetAnimation != null)
			{
				PetAnimation.Setup();
			}
		}

		public override void Pop()
		{
			bool wasPopped = isPopped;
			// The pop takes the bubble off the board, and the shooter stops listening then, so its
			// handler is kept from before.
			Action<PacFoodBubble> requestFlyToPosition = RequestFlyToPosition;
			base.Pop();
			if (wasPopped || !isPopped)
			{
				return;
			}
			if (requestFlyToPosition != null)
			{
				requestFlyToPosition(this);
			}
			GameObject flyToEffect = PoolManager.GetInstance(m_flyToEffectPrefab);
			flyToEffect.transform.position = transform.position;
			flyToEffect.GetComponent<PacFriendFlyToEffect>().Init(FlyToPosition, FlyToCallback);
		}

		/// <summary>
		/// A new pet icon (the shooter keeps it hidden until a food bubble pops).
		/// </summary>
		public GameObject CreateFreePet()
		{
			return Instantiate(m_freePetPrefab);
		}

		/// <summary>
		/// Frees the pet icon from this bubble: it shows where the bubble was and walks to one of
		/// the drop zone's locations.
		/// </summary>
		public void CreateGroundPet(PacPetsDropZone dropZone, GameObject petIcon)
		{
			petIcon.transform.position = transform.position;
			petIcon.SetActive(true);
			m_groundPet = petIcon.GetComponent<PacFriendGround>();
			petIcon.GetComponentInChildren<PacFoodBubbleAnimation>().Setup();
			// The zone's children are the drop locations (landed pets sit under them).
			Transform zone = dropZone.transform;
			m_groundPet.InitFreeBaby(zone.GetChild(UnityEngine.Random.Range(0, zone.childCount)), null);
		}

		public void MakePetsCry()
		{
			if (m_groundPet != null)
			{
				m_groundPet.MakeCry();
			}
			else if (PetAnimation != null)
			{
				PetAnimation.PlayCryAnimationForLose();
			}
		}

		public void MakePetsHappy()
		{
			if (m_groundPet != null)
			{
				m_groundPet.MakeHappy();
			}
		}

		public void SecondChancePetReset()
		{
			if (m_groundPet != null)
			{
				m_groundPet.SecondChancePetReset();
			}
			else if (PetAnimation != null)
			{
				PetAnimation.SecondChancePetReset();
			}
		}

		/// <summary>
		/// The pet shown inside the bubble, part of its art.
		/// </summary>
		private PacFoodBubbleAnimation PetAnimation
		{
			get { return bubbleArt != null ? bubbleArt.GetComponentInChildren<PacFoodBubbleAnimation>() : null; }
		}
	}
}
