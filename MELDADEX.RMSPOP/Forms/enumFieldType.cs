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
        CHECKBOX,
        // The wizard's names for the same kinds: a list field (LIST) reads its values from the
        // database, an enumeration (ENUM) from the field's own list.
        None = EMPTY,
        Text = STRING,
        Number = NUMBER,
        Database = LIST,
        List = ENUM,
        YesNo = CHECKBOX
    }
}
