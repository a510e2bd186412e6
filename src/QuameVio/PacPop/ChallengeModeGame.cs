namespace QuameVio.PacPop
{
    /// <summary>
    /// A challenge-mode level: the game prefab of the challenge map, played as an ActualGame
    /// (Init with isChallengeModeLevel true picks the challenge level list).
    /// </summary>
    public class ChallengeModeGame : ActualGame
    {
    }
}
