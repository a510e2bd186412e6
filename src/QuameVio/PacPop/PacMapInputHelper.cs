/*
 * Collects this frame's touches into a new list. Only when there are none and a mouse is present
 * does it build one touch from the left button, with fingerId -1. The static last mouse position
 * links one frame to the next and decides Moved versus Stationary and the delta.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.PacPop
{
	/// <summary>
	/// Gives the map its pointers as touches; without touches the left mouse button is turned into
	/// one touch.
	/// </summary>
	public class PacMapInputHelper
	{
		private static Vector2 s_lastMousePosition;

		public static List<Touch> GetTouches()
		{
			List<Touch> touches = new List<Touch>();

			for (int i = 0; i < Input.touchCount; i++)
			{
				touches.Add(Input.GetTouch(i));
			}

			if (touches.Count == 0 && Input.mousePresent)
			{
				Vector2 mousePosition = Input.mousePosition;
				Touch touch = new Touch();

				if (Input.GetMouseButtonDown(0))
				{
					touch.phase = TouchPhase.Began;
					// Reset on press so that the first frame's delta is zero.
					s_lastMousePosition = mousePosition;
				}
				else if (Input.GetMouseButtonUp(0))
				{
					touch.phase = TouchPhase.Ended;
				}
				else if (Input.GetMouseButton(0))
				{
					touch.phase = (mousePosition == s_lastMousePosition) ? TouchPhase.Stationary : TouchPhase.Moved;
				}
				else
				{
					// With the button neither pressed, held nor released, the list comes back
					// empty.
					return touches;
				}

				touch.fingerId = -1;
				touch.position = mousePosition;
				touch.deltaPosition = mousePosition - s_lastMousePosition;
				touch.deltaTime = Time.deltaTime;
				s_lastMousePosition = mousePosition;
				touches.Add(touch);
			}

			return touches;
		}
	}
}
