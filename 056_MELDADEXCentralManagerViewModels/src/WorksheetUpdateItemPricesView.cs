namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item price change row of a worksheet as the worksheet shows it.
    /// </summary>
    public class WorksheetUpdateItemPricesView
    {
    }
}
