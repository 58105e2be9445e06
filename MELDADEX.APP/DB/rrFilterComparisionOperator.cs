namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The comparison of a filter condition.
    /// </summary>
    public enum rrFilterComparisionOperator
    {
        EqualTo,
        NotEqualTo,
        LessThan,
        LessOrEqual,
        GreaterThan,
        GreaterOrEqual,
        Like,
        Between,
        IsNull
    }
}
