using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Marks the board as watched for bubbles leaving the screen (a bubble reports it itself when
	/// its fall ends); the bonus round switches it off, so a shot off the top is no hit.
	/// </summary>
	public class BoardOnScreenDetector : MonoBehaviour
	{
	}
}
