using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Puts every renderer of its object and children on a sorting layer, by name.
	/// </summary>
	public class SetSortingLayer : MonoBehaviour
	{
		[SerializeField]
		private string m_sortingLayer = "Default";

		public string sortingLayer
		{
			get { return m_sortingLayer; }
			set
			{
				m_sortingLayer = value;
				Apply();
			}
		}

		private void Awake()
		{
			Apply();
		}

		private void Apply()
		{
			foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>(true))
			{
				r.sortingLayerName = m_sortingLayer;
			}
		}
	}
}
