namespace QuameVio.BubbleShooter
{
    /// <summary>
    /// The shooter the PlayMaker state machine's bubble-shooter actions drive (they reach it
    /// through BubbleShooterAction); it plays its turns as BubbleShooter does.
    /// </summary>
    public class PlaymakerBubbleShooter : BubbleShooter
    {
    }
}
