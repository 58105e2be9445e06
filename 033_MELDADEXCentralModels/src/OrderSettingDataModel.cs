namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchasing setting (a MELDADEX_OrderSetting row of application 1020): its ID, caption
    /// text and data.
    /// </summary>
    public class OrderSettingDataModel : SynchronizableModel
    {
        public int ID { get; set; }
        public int AppID { get; set; }
        public string Text { get; set; }
        public string Data { get; set; }
    }
}
