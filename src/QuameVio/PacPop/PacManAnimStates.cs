namespace QuameVio.PacPop
{
    /// <summary>
    /// States of the hero and its ball form. Start is the default (first) value, the state the
    /// animation machine begins in.
    /// </summary>
    public enum PacManAnimStates
    {
        Start,
        Idle,
        Ball_ChompLeft,
        Ball_ChompRight,
        Ball_ChompUp,
        Ball_FlyAway,
        Ball_IdleLeft,
        Ball_IdleRight,
        Ball_IdleUp,
        Ball_Transform,
        Booster_Activate,
        Booster_BackToIdle,
        Booster_Idle,
        Booster_Yaaah,
        Duck_And_Cover,
        Exit,
        Idle_One_Left,
        Idle_Ten_Left,
        Intro,
        Lose,
        Lose_Idle,
        Match_Large,
        Match_Med,
        Match_Small,
        Super_FingerPoint,
        Super_Transform,
        Timeout_CabbagePatch,
        Timeout_Cellphone,
        Timeout_Juggle,
        Timeout_Popcorn,
        Win,
        Win_Idle,
    }
}
