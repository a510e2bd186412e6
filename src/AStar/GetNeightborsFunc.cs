/*
 * Delegate type returning the neighbouring points of a given point.
 */
using UnityEngine;

namespace AStar
{
    public delegate Vector2[] GetNeightborsFunc(Vector2 point);
}
