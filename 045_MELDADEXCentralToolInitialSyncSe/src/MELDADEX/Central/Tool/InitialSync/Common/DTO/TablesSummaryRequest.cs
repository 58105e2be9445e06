namespace MELDADEX.Central.Tool.InitialSync.Common.DTO
{
    /// <summary>
    /// A store asks how many pages each table to sync has for it, from the given version on.
    /// </summary>
    public class TablesSummaryRequest
    {
        public int StoreID { get; set; }

        public int Version { get; set; }
    }
}
