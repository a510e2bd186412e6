/*
 * Delegate type giving a float distance between two 2D points.
 */
using UnityEngine;

namespace AStar
{
    public delegate float DistanceFunc(Vector2 startPt, Vector2 endPt);
}
