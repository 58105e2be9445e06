/*
 * Identifying columns inherited by the worksheet row models. None carry mapping attributes, so
 * they never become job fields.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public abstract class WorksheetModelBase : IWorksheetModel
    {
        public int ID { get; set; }
        public int WorksheetID { get; set; }
        public int WorksheetStoreID { get; set; }
        public int StoreJobID { get; set; }

        public int StoreID { get; set; }
    }
}
