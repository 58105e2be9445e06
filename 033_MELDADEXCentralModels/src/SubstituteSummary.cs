using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A substitute item as the item screen lists it.
    /// </summary>
    public class SubstituteSummary
    {
        public int ID { get; set; }
        public bool IsDeleted { get; set; }
        public int ItemID { get; set; }
        public int SubstituteItemID { get; set; }
        public Guid SyncGuid { get; set; }
    }
}
