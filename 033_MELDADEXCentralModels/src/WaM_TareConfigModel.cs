namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A tare of the weighing scales (MELDADEX_WAM_TareConfig).
    /// </summary>
    public class WaM_TareConfigModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
