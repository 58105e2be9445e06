namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item sales tax row of a worksheet as the worksheet shows it.
    /// </summary>
    public class WorksheetItemSalesTaxView
    {
    }
}
