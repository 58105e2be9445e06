namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchase unit of measure (POA_UOM).
    /// </summary>
    public class POA_UOMModel : SynchronizableModel
    {
        public int ID { get; set; }
    }
}
