namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchase unit of measure (POA_UOM).
    /// </summary>
    public class POA_UOMModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string ExtCode { get; set; }
        public bool Inactive { get; set; }
        public string Name { get; set; }
    }
}
