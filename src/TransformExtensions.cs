/*
 * Parents a transform and resets its local position, rotation and scale, so it sits exactly at the
 * parent's origin.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static void ParentToAndReset(this Transform transform, Transform parent)
    {
        transform.SetParent(parent);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }
}
