namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A payment term of purchasing (POA_PayTerm).
    /// </summary>
    public class PayTermModel : SynchronizableModel
    {
        public string Code { get; set; }
        public string ExtCode { get; set; }
        public int ID { get; set; }
        public bool Inactive { get; set; }
        public string Name { get; set; }
    }
}
