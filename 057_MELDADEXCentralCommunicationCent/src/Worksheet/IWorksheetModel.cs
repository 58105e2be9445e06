/*
 * Common identifiers tying a worksheet row to its store, store job, worksheet and worksheet store.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public interface IWorksheetModel
    {
        int ID { get; set; }
        int StoreJobID { get; set; }
        int StoreID { get; set; }
        int WorksheetID { get; set; }
        int WorksheetStoreID { get; set; }
    }
}
