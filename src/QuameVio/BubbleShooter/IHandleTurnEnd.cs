namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// A board bubble told by the shooter at the end of every turn.
    /// </summary>
    public interface IHandleTurnEnd
    {
        void OnTurnEnd();
    }
}
