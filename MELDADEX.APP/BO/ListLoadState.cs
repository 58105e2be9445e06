namespace MELDADEX.APP.BO
{
    /// <summary>
    /// Whether a list holds all its records or one page of them.
    /// </summary>
    public enum ListLoadState
    {
        Complete,
        Partial,
        Paged = Partial
    }
}
