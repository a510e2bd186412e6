using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Parents the transform and resets its local position, rotation and scale.
    /// </summary>
    public static void ParentToAndReset(this Transform transform, Transform parent)
    {
        transform.SetParent(parent);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
