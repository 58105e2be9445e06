using System.Data;

namespace MELDADEX.Central.Tool.InitialSync.Common.DTO
{
    /// <summary>
    /// Central's rows that match the page, with their SyncGuids, and how many rows of the table the
    /// store has at central.
    /// </summary>
    public class SyncTableResponse
    {
        public DataTable DataTable { get; set; }

        public int TotalRecords { get; set; }
    }
}
