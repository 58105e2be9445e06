
/*
 * A plain data carrier: every value is a settable property with no logic. Dimensions holds the
 * IDimensionData entries alongside the base DetailContext data.
 */
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The matrix item's fields that its components are created from.
    /// </summary>
    public class CreateComponentsDetailContext : DetailContext
    {
        public string ItemLookupCode { get; set; }
        public string Description { get; set; }
        public string SubDescription1 { get; set; }
        public string SubDescription2 { get; set; }
        public string SubDescription3 { get; set; }
        public string Notes { get; set; }
        public decimal Price { get; set; }
        public decimal Cost { get; set; }
        public int DepartmentID { get; set; }
        public int CatagoryID { get; set; }
        public int SupplierID { get; set; }
        public int BarcodeFormat { get; set; }
        /// <summary>
        /// Stays null until assigned, as does each string property.
        /// </summary>
        public IDimensionData[] Dimensions { get; set; }
    }
}
