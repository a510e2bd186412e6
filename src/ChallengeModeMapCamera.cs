/*
 * Fixed map camera: Awake turns off movement and sizes the view, and Move ignores all input.
 */
using UnityEngine;

public class ChallengeModeMapCamera : MapCamera
{
	protected override void Awake()
	{
		CanMove = false;
		SetOrthoSize();
	}

	public override void Move(Vector2 deltaPosition){}
}
