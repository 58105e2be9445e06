namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A substitute item of an item (the Substitute table).
    /// </summary>
    public class SubstituteModel : SynchronizableModel
    {
        public int ItemID { get; set; }
        public int SubstituteItemID { get; set; }
    }
}
