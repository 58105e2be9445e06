namespace MELDADEX.APP.DB
{
    /// <summary>
    /// How a list column's values are compared in a filter: as text, numbers, booleans, money
    /// (rounded to the currency's digits), dates (the rich text kinds) or a checkbox.
    /// </summary>
    public enum rrTableColumnType
    {
        Text,
        Integer,
        Double,
        Boolean,
        RichText,
        RichMultilineText,
        RichCheckbox
    }
}
