using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item as a supplier's item list shows it.
    /// </summary>
    public interface ISupplierItemModel
    {
        int ItemID { get; }
        ItemType ItemType { get; }
        string ItemLookupCode { get; }
    }
}
