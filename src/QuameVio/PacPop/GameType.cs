namespace QuameVio.PacPop
{
    /// <summary>
    /// Mode of the running level (FoodBubbleShooter.CurGameMode).
    /// </summary>
    public enum GameType
    {
        Normal,
        Challenge,
        Test,
    }
}
