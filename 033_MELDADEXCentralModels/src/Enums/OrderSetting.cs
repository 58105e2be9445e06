namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// The order settings rows (MELDADEX_OrderSetting.ID) the purchasing screens read.
    /// </summary>
    public enum OrderSetting
    {
        ORD_COST_VIEW = 1004
    }
}
