namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// The total a report column shows for its groups.
    /// </summary>
    public enum ColumnGroupMethod
    {
        None,
        Sum,
        Average,
        Minimum,
        Maximum,
        Count
    }
}
