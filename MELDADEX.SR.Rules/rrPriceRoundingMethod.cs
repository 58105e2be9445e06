namespace MELDADEX.SR.Rules
{
    /// <summary>
    /// Which way prices are rounded to the rules: up, down or to the nearest.
    /// </summary>
    public enum rrPriceRoundingMethod
    {
        RoundUp = 0,
        RoundDown = 1,
        RoundNearest = 2
    }
}
