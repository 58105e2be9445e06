/*
 * Describes one table with its name, five independent flags that start false and a TableLink that
 * stays null until set; every member can be set publicly.
 */
namespace MELDADEX.Central.Admin.UiControllers.Models
{
    public class TableInfo
    {
        public TableInfo(string table)
        {
            Table = table;
        }

        public bool IsEssentialTable { get; set; }

        public bool IsTableFromTemplateDatabase { get; set; }

        public bool ShouldCreateGCRecordedInCentral { get; set; }

        public bool ShouldCreateNewIdentity { get; set; }

        public bool IncludeDefaultStoreID { get; set; }

        public string Table { get; set; }

        public TableLink TableLink { get; set; }
    }
}
