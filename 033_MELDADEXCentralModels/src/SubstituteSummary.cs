using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A substitute item as the item screen lists it.
    /// </summary>
    public class SubstituteSummary : SubstituteModel
    {
        public bool IsDeleted { get; set; }
        public string Description { get; set; }
        public string ItemLookupCode { get; set; }
        public decimal Price { get; set; }
    }
}
