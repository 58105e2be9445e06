namespace MELDADEX.APP.DB
{
    /// <summary>
    /// How a column's filter value is read: as one value, or as a comma separated list of values.
    /// </summary>
    public enum rrRichContentSubType
    {
        None,
        StringArrayCsv
    }
}
