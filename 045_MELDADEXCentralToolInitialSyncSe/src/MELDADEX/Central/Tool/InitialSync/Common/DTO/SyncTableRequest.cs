using System.Data;

namespace MELDADEX.Central.Tool.InitialSync.Common.DTO
{
    /// <summary>
    /// One page of a store's table (its compare columns and SyncGuid) to match with central's rows.
    /// </summary>
    public class SyncTableRequest
    {
        public string TableName { get; set; }

        public int StoreID { get; set; }

        public int Page { get; set; }

        public DataTable DataTable { get; set; }
    }
}
