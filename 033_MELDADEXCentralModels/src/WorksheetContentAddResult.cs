namespace MELDADEX.Central.Models
{
    /// <summary>
    /// What adding an item to a worksheet by its lookup code added: the item rows and the
    /// supplier rows.
    /// </summary>
    public class WorksheetContentAddResult
    {
        public int ItemsAdded { get; set; }
        public int SuppliersAdded { get; set; }
    }
}
