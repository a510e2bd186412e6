/*
 * Map point kinds; Blocked comes first, so it is the default value.
 */
namespace AStar
{
    public enum MapDataEnum
    {
        Blocked,
        End,
        Open,
        Start,
    }
}
