namespace MELDADEX.Reports.Core
{
    /// <summary>
    /// The comparison of a saved report filter; From is a range between its two limits.
    /// </summary>
    public enum FilterOperator
    {
        Default,
        Contains,
        DoesNotContain,
        IsExactly,
        BeginsWith,
        EndsWith,
        Greater,
        GreaterOrEqual,
        Less,
        LessOrEqual,
        From
    }
}
