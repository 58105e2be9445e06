/*
 * Extends the sync-GUID model with a store ID for worksheet orders.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public interface IWorksheetOrderModelBase: ISynchronizableModel
    {
        int  StoreID { get; set; }
    }
}
