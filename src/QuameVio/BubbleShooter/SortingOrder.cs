using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Sets the sorting order of every renderer of its object and children.
	/// </summary>
	public class SortingOrder : MonoBehaviour
	{
		[SerializeField]
		private int m_sortingOrder;

		public int sortingOrder
		{
			get { return m_sortingOrder; }
			set
			{
				m_sortingOrder = value;
				foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>(true))
				{
					r.sortingOrder = m_sortingOrder;
				}
			}
		}
	}
}
