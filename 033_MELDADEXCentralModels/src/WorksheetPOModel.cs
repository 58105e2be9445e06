namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchase order worksheet as the worksheet lists show it: its supplier, master PO number,
    /// and how many items and units it orders (-1: no rows).
    /// </summary>
    public class WorksheetPOModel : WorksheetModel
    {
        public string MasterRef { get; set; }
        public string Supplier { get; set; }
        public int Items { get; set; }
        public int Quantity { get; set; }
    }
}
