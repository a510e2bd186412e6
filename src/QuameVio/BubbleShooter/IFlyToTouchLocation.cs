using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// A shot bubble that flies straight to the point the player released on, set by the launcher
	/// as EndPosition, instead of bouncing to the board.
	/// </summary>
	public interface IFlyToTouchLocation
	{
		Vector3 EndPosition { get; set; }
		bool isDone { get; set; }
	}
}
