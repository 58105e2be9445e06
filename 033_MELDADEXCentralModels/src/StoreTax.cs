namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item's tax in one store.
    /// </summary>
    public class StoreTax
    {
        public int ItemDynamicID { get; set; }
        public int ItemID { get; set; }
        public int StoreID { get; set; }
        public string StoreName { get; set; }
        public int TaxID { get; set; }
    }
}
