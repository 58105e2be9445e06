namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// What the memorize dialog saves or restores: the column layout, the list's features, or
    /// its record limit.
    /// </summary>
    public enum rrMemorizeChoice
    {
        Layout,
        Features,
        ReadLimit
    }
}
