namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// A body piece of a ghost boss. It never matches a colour, supers and boosters leave it alone,
    /// and the boss path check (AStarPacPop) treats its cell as open.
    /// </summary>
    public class BigGhostBubble : BaseBubble
    {
    }
}
