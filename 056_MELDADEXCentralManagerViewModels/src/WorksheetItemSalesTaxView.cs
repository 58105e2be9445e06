namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item sales tax row of a worksheet as the worksheet shows it.
    /// </summary>
    public class WorksheetItemSalesTaxView
    {
        public string Description { get; set; }
        public int ID { get; set; }
        public int ItemID { get; set; }
        public string ItemLookupCode { get; set; }
        public bool StoreAvailability { get; set; }
        public int TaxID { get; set; }
        public int WorksheetID { get; set; }
    }
}
