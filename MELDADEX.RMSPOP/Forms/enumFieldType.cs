namespace MELDADEX.RMSPOP.Forms
{
    /// <summary>
    /// The kind of a user field (MELDADEX_ICW_UserField.FType); a list field (3) takes its values
    /// from a dimension.
    /// </summary>
    public enum enumFieldType
    {
        EMPTY,
        STRING,
        NUMBER,
        LIST,
        ENUM,
        CHECKBOX
    }
}
