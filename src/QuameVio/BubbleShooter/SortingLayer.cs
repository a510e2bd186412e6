using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Puts every renderer of its object and children on a sorting layer and order.
	/// </summary>
	public class SortingLayer : MonoBehaviour
	{
		[SerializeField]
		private string m_sortingLayerName = "Default";
		[SerializeField]
		private int m_sortingOrder;

		public string sortingLayerName
		{
			get { return m_sortingLayerName; }
			set
			{
				m_sortingLayerName = value;
				Apply();
			}
		}

		public int sortingOrder
		{
			get { return m_sortingOrder; }
			set
			{
				m_sortingOrder = value;
				Apply();
			}
		}

		private void Apply()
		{
			foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>(true))
			{
				r.sortingLayerName = m_sortingLayerName;
				r.sortingOrder = m_sortingOrder;
			}
		}
	}
}
