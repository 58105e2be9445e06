namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// How a value is written into a SQL statement: as text (quoted), as a number, as a date, and
    /// whether an empty value is written as NULL.
    /// </summary>
    public enum COL_TYPE
    {
        COL_STRING1,
        COL_STRING1_NULL,
        COL_INTEGER,
        COL_INTEGER_NULL,
        COL_DOUBLE,
        COL_CURRENCY,
        COL_DATE,
        COL_DATE_NULL,
        COL_DATETIME,
        cBT,
        cNU
    }
}
