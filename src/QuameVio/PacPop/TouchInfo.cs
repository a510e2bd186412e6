using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// Drag state of one pointer on the world map.
	/// </summary>
	public class TouchInfo
	{
		public TouchInfo(Vector2 position)
		{
			currentPosition = position;
		}

		public Vector2 currentPosition { get; set; }

		/// <summary>
		/// Set once the pointer has moved; only a drag can end in a flick.
		/// </summary>
		public bool isDrag { get; set; }
	}
}
