namespace QuameVio.PacPop
{
    /// <summary>
    /// Booster kinds. In-game boosters are named by these strings in the level data
    /// (InGameBooster1..3) and numbered 1..3 in the inventory; pre-game boosters are picked on the
    /// map before the level.
    /// </summary>
    public class BoosterType
    {
        public enum EditorBoosterTypesInGame
        {
            Rainbow = 1,
            SuperAim = 2,
            SuperBlast = 3,
        }

        public enum EditorBoosterTypesPreGame
        {
            RainbowPellet,
            SuperPellet,
            ObstacleSwap,
            PlusTenBubbles,
        }
    }
}
