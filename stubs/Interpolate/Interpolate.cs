// Stands in for the Interpolate tweening script: linear easing.

public class Interpolate
{
    /// <summary>
    /// start + distance * elapsedTime / duration, with elapsedTime held at duration once past it.
    /// </summary>
    public static float Linear(float start, float distance, float elapsedTime, float duration)
    {
        if (elapsedTime > duration)
        {
            elapsedTime = duration;
        }
        return distance * (elapsedTime / duration) + start;
    }
}
