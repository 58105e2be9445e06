/*
 * Pairs a table's name with its number of pages.
 */
namespace MELDADEX.Central.Tool.InitialSync.Common.Models
{
    public class TablePage
    {
        public string TableName { get; set; }

        public int PageCount { get; set; }
    }
}
