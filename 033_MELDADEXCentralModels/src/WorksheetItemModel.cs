namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item row of a worksheet.
    /// </summary>
    public class WorksheetItemModel : SynchronizableModel
    {
    }
}
