using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Moves its object along a path of world points, one step per fixed update: counter runs from 0
	/// to maxCount, and the object sits at that share of the path's length.
	/// </summary>
	public class MoveOnPath : MonoBehaviour
	{
		[SerializeField]
		private Vector3[] m_path = new Vector3[0];
		[SerializeField]
		private float m_maxCount = 100f;

		public bool canMove = true;

		public float counter { get; private set; }

		public float maxCount
		{
			get { return m_maxCount; }
		}

		public bool isAtEnd
		{
			get { return counter >= m_maxCount; }
		}

		/// <summary>
		/// A pooled mover starts its path again when it is spawned.
		/// </summary>
		protected virtual void OnEnable()
		{
			counter = 0f;
			if (m_path.Length > 0)
			{
				transform.position = m_path[0];
			}
		}

		public virtual void FixedUpdate()
		{
			if (!canMove || isAtEnd)
			{
				return;
			}

			counter++;
			transform.position = GetPoint(counter / m_maxCount);
		}

		/// <summary>
		/// The point at a share (0 to 1) of the path's length.
		/// </summary>
		public Vector3 GetPoint(float share)
		{
			float length = 0f;
			for (int i = 1; i < m_path.Length; i++)
			{
				length += Vector3.Distance(m_path[i - 1], m_path[i]);
			}

			float left = Mathf.Clamp01(share) * length;
			for (int i = 1; i < m_path.Length; i++)
			{
				float segment = Vector3.Distance(m_path[i - 1], m_path[i]);
				if (left <= segment && segment > 0f)
				{
					return Vector3.Lerp(m_path[i - 1], m_path[i], left / segment);
				}
				left -= segment;
			}
			return m_path[m_path.Length - 1];
		}
	}
}
