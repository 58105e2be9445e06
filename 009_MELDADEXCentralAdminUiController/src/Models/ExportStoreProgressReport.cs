/*
 * Read-only progress message about one table. The two-argument constructors leave one property at
 * its default: (code, table) gives a null Message, and (table, message) gives a Code of 0.
 */
namespace MELDADEX.Central.Admin.UiControllers.Models
{
    public class ExportStoreProgressReport
    {
        public ExportStoreProgressReport(short code, string table, string message)
        {
            Code = code;
            Table = table;
            Message = message;
        }

        public ExportStoreProgressReport(short code, string table)
        {
            Table = table;
            Code = code;
        }

        public ExportStoreProgressReport(string table, string message)
        {
            Table = table;
            Message = message;
        }

        public short Code { get; private set; }

        public string Message { get; private set; }

        public string Table { get; private set; }
    }
}
