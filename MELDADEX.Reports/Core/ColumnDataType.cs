namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// The type of a report column's values, which picks its filter field and grid format.
    /// </summary>
    public enum ColumnDataType
    {
        String,
        Int,
        Double,
        Datetime,
        Date,
        Time,
        Bool
    }
}
