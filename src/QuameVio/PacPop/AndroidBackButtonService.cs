using System;
using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// Raises an event when the device's back button (the escape key) is pressed.
	/// </summary>
	public class AndroidBackButtonService : MonoBehaviour
	{
		public event Action AndroidBackButtonPressedEvent;

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape) && AndroidBackButtonPressedEvent != null)
			{
				AndroidBackButtonPressedEvent();
			}
		}
	}
}
