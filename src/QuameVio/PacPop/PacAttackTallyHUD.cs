using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// Prefab type of the bonus round's tally board.
	/// </summary>
	public class PacAttackTallyHUD : MonoBehaviour
	{
	}
}
