/*
 * Membership tests. One checks whether a value equals any entry in a params list, and the other
 * checks whether a DataSourceKind is one of six POA export kinds that put several stores on one
 * worksheet.
 */
using MELDADEX.Central.Manager.ViewModels;

namespace MELDADEX.Central.Manager.Services.Extensions
{
    public static class DataSourceKindExtensions
    {
        public static bool IsKindOfWorksheet(this DataSourceKind dsk, params DataSourceKind[] args)
        {
            foreach (var arg in args)
            {
                if (arg == dsk)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An empty args list returns false. Each argument's Equals is called with the tested
        /// value, so a null entry in args throws instead of matching.
        /// </summary>
        public static bool IsKindOf<T>(this T type, params T[] args)
        {
            foreach (var arg in args)
            {
                if (arg.Equals(type))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For example, POA_DataExport returns true when createWorksheetPerStore is false and false
        /// when it is true; any kind outside the six listed returns false.
        /// </summary>
        public static bool IsMultipleStoreInOneWorksheet(this DataSourceKind dataSource, bool createWorksheetPerStore = false)
        {
            return (dataSource == DataSourceKind.POA_DataExport
                    || dataSource == DataSourceKind.POA_DataExportWithPOAQuantity
                    || dataSource == DataSourceKind.POAComponent_DataExport
                    || dataSource == DataSourceKind.POASalesHistory_DataExport
                    || dataSource == DataSourceKind.POASalesHistoryWithPOAQuantity
                    || dataSource == DataSourceKind.POATransactionHistory_DataExport)
                   && !createWorksheetPerStore;
        }
    }
}
