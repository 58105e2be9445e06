namespace MELDADEX.Central.Models
{
    /// <summary>
    /// The purchasing settings (MELDADEX_OrderSetting).
    /// </summary>
    public class OrderSettingDataModel : SynchronizableModel
    {
    }
}
