// Stand-in for the community Interpolate easing script: linear interpolation over a duration,
// unclamped.
public class Interpolate
{
	public static float Linear(float start, float distance, float elapsedTime, float duration)
	{
		return start + distance * elapsedTime / duration;
	}
}
