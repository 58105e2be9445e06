namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The attribute dimension a filter list of the filter-by-attribute dialog shows.
    /// </summary>
    public enum DimensionCount
    {
        OneD = 1,
        TwoD = 2,
        ThreeD = 3,
    }
}
