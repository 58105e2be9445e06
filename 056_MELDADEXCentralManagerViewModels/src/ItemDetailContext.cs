using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item screen's context: the item's type and lookup code, and the supplier row it was opened from (SNo).
    /// </summary>
    public class ItemDetailContext : DetailContext
    {
        public ItemType ItemType { get; set; }
        public string ItemLookupCode { get; set; }
    }
}
