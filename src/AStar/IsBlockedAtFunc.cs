/*
 * Delegate type telling whether a given point is blocked.
 */
using UnityEngine;

namespace AStar
{
    public delegate bool IsBlockedAtFunc(Vector2 point);
}
