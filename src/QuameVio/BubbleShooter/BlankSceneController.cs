using UnityEngine;

namespace QuameVio.BubbleShooter
{
	/// <summary>
	/// Script of the blank scene the loading screen passes through: each frame it lets the loader
	/// take its next clean-up step.
	/// </summary>
	public class BlankSceneController : MonoBehaviour
	{
		void Update()
		{
			LoadingScreen.CallUpdateFromBlankScene();
		}
	}
}
