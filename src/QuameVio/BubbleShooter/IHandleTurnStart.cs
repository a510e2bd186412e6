namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// A board bubble told by the shooter at the start of every turn.
    /// </summary>
    public interface IHandleTurnStart
    {
        void OnTurnStart();
    }
}
