namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item price change row of a worksheet as the worksheet shows it.
    /// </summary>
    public class WorksheetUpdateItemPricesView : MELDADEX.Central.Models.WorksheetUpdateItemPricesModel
    {
        public double ProfitMargin { get; set; }
        public int TaxID { get; set; }
    }
}
