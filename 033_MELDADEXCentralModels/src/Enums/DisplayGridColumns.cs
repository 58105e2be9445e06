namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The columns a matrix item's component grid can show, in the order they are offered.
    /// </summary>
    public enum DisplayGridColumns
    {
        Column1,
        Column2,
        Column3,
        Column4,
        Column5,
        Column6,
        Column7,
        Column8,
        Column9,
        Column10,
        Column11,
        Column12,
        Column13,
        Column14,
        Column15,
        Column16,
        Column17,
        Column18,
        Column19,
        Column20,
        Column21
    }
}
