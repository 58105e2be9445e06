namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// How a saved report filter joins the one before it.
    /// </summary>
    public enum FilterConnectorEnum
    {
        And,
        Or
    }
}
