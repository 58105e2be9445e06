namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item's per-store fields as the item screen shows them.
    /// </summary>
    public class ItemDynamicViewModel
    {
        public int? TaxID { get; set; }
    }
}
