namespace MELDADEX.Central.Manager.UiControllers
{
    public enum RoundingType
    {
        DoNotRound,
        RoundNearest,
        RoundUp,
        RoundDown
    }
}
