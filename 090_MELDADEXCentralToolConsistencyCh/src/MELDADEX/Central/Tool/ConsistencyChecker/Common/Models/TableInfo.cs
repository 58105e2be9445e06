namespace MELDADEX.Central.Tool.ConsistencyChecker.Common.Models
{
    /// <summary>
    /// A numbered table the consistency check compares: the number column and the time column.
    /// </summary>
    public class TableInfo
    {
        public string TableName { get; set; }

        public string CompareColumn { get; set; }

        public string TimeColumn { get; set; }
    }
}
