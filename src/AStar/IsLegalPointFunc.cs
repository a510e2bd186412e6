/*
 * Delegate type telling whether a given point is a legal position.
 */
using UnityEngine;

namespace AStar
{
    public delegate bool IsLegalPointFunc(Vector2 point);
}
