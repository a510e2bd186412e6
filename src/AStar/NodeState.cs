/*
 * Two node states; Closed comes first, so it is the default value.
 */
namespace AStar
{
    public enum NodeState
    {
        Closed,
        Open,
    }
}
