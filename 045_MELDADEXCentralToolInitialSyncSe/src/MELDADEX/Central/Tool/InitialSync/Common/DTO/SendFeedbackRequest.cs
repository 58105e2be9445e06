using System.Data;

namespace MELDADEX.Central.Tool.InitialSync.Common.DTO
{
    /// <summary>
    /// The SyncGuids of a table's rows that a store now holds.
    /// </summary>
    public class SendFeedbackRequest
    {
        public string TableName { get; set; }

        public int StoreID { get; set; }

        public DataTable DataTable { get; set; }
    }
}
