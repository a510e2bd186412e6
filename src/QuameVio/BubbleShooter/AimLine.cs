using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Aim line drawn through up to three world points, tinted by a bubble colour; an empty point
	/// list hides it.
	/// </summary>
	public class AimLine : MonoBehaviour
	{
		private Vector2[] m_points = new Vector2[0];
		private BubbleColorMask m_colorMask;

		public Vector2[] points
		{
			get { return m_points; }
		}

		public BubbleColorMask colorMask
		{
			get { return m_colorMask; }
		}

		public void Clear()
		{
			m_points = new Vector2[0];
		}

		public void SetColorMask(BubbleColorMask colorMask)
		{
			m_colorMask = colorMask;
		}

		public void SetWorldSpacePoints(Vector2[] points)
		{
			m_points = points;
		}
	}
}
