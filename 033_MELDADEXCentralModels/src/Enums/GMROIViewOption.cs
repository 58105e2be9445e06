namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Which view of an item's return on inventory the GMROI query gives.
    /// </summary>
    public enum GMROIViewOption
    {
        GMROI,
        OrderingGuidance,
        OrderHistory,
        SalesHistory,
        KPIData
    }
}
