// Stand-in for the community Interpolate easing script: linear interpolation over a duration.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Interpolate
{
	public static float Linear(float start, float distance, float elapsedTime, float duration)
	{
		return start + distance * Mathf.Clamp01(elapsedTime / duration);
	}
}
