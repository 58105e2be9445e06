/*
 * Immutable bundle of the three connection strings and the destination store ID that StartExport
 * hands to the background worker as its argument. The values are set once in the constructor and
 * can only be read afterwards.
 */
namespace MELDADEX.Central.Admin.UiControllers.Models
{
    public class ExportStoreDBParams
    {
        public ExportStoreDBParams(string templateStoreDBConString, string exportedDBConString, string centralDbConString, int destinationStore)
        {
            TemplateStoreDatabaseConnectionString = templateStoreDBConString;
            ExportedDatabaseConnectionString = exportedDBConString;
            CentralDatabaseConnectionString = centralDbConString;
            DestinationStoreID = destinationStore;
        }

        public string CentralDatabaseConnectionString { get; private set; }

        public int DestinationStoreID { get; private set; }

        public string ExportedDatabaseConnectionString { get; private set; }

        public string TemplateStoreDatabaseConnectionString { get; private set; }
    }
}
