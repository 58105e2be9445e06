namespace MELDADEX.Central.Tool.InitialSync.Common.Models
{
    /// <summary>
    /// A table the initial sync matches between a store and central: from which version on, whether
    /// its rows belong to stores (StoreID, with those of store 0 when IncludeDefaultStoreID), the
    /// columns that tell its rows apart, and the queries that replace the default ones.
    /// </summary>
    public class TableInfo
    {
        public string TableName { get; set; }

        public int VersionNumber { get; set; }

        public bool HasStoreId { get; set; }

        public bool IncludeDefaultStoreID { get; set; }

        public string[] CompareColumns { get; set; }

        public string JoinQuery { get; set; }

        public string GetQuery { get; set; }

        public string FeedBackUpdateQuery { get; set; }
    }
}
