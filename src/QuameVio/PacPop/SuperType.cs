namespace QuameVio.PacPop
{
    /// <summary>
    /// The four supers; a level names its super by one of these strings. Meter colours: blue
    /// SuperChomp, orange SplitChomp, purple BounceChomp, red LineChomp.
    /// </summary>
    public enum SuperType
    {
        SuperChomp,
        SplitChomp,
        BounceChomp,
        LineChomp,
    }
}
