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
        YesNo = CHECKBOX,
        // The settings screen's names: its six kinds in the wizard's order (an Attributes field
        // reads the values of the dimension named by Format1, FType 3, as Database does).
        NONE = EMPTY,
        Integer = NUMBER,
        Attributes = LIST,
        Combo = ENUM,
        Dimension = CHECKBOX
    }
}
