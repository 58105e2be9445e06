namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item row of a purchase order or inventory transfer worksheet.
    /// </summary>
    public interface IInventoryPOModel
    {
        int ID { get; set; }
        int ItemID { get; set; }
        int WorksheetID { get; set; }
        double Quantity { get; set; }
        int StoreID { get; set; }
    }
}
