namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The Item.BlockSalesType codes: never, for a period between two dates, or by a schedule.
    /// </summary>
    public enum BlockSalesType
    {
        Never,
        Period,
        Specific,
    }
}
