namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// A bubble that hides its visuals while a super swaps the board for power pellets and shows
    /// them again when the super ends.
    /// </summary>
    public interface IHandlePacSuperSpecialCase
    {
        void SuperBoardChangeStart();
        void SuperRestoreVisuals();
    }
}
