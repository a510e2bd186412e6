namespace QuameVio.PacPop
{
    /// <summary>
    /// How a boss ring turns; level data holds these names as strings. Disabled keeps the ring
    /// still, Random_Once and Random_Each roll Left or Right, R_Once rolls once for every boss in
    /// a turn and O_Once takes the opposite of that roll.
    /// </summary>
    public enum GhostBossRotations
    {
        Disabled,
        Left,
        Right,
        Random_Once,
        Random_Each,
        R_Once,
        O_Once,
    }
}
