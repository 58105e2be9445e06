/*
 * Declares reads for item and worksheet analysis that return DataSets or store ids, keyed by item
 * id, worksheet id and WorksheetStyle.
 */
using MELDADEX.Central.Models.Enums;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IGMROIQueries
    {
        /// <summary>
        /// ReOrderPoint and ReStockLevel are optional and nullable, so callers may leave either one
        /// out.
        /// </summary>
        Task<DataSet> LoadOrderingGuidance(int itemID, int worksheetID, WorksheetStyle worksheetStyle, int supplierID, double? ReOrderPoint = null, double? ReStockLevel = null);
        /// <summary>
        /// Also takes an array of store ids, a SalesHistoryViewType and a TaxSystem.
        /// </summary>
        Task<DataSet> LoadSalesHistory(int itemID, int worksheetID, int[] stores, WorksheetStyle worksheetStyle, SalesHistoryViewType salesHistoryViewType, TaxSystem taxSystem);
        Task<DataSet> LoadOrderHistory(int itemID, int worksheetID, WorksheetStyle worksheetStyle);
        Task<DataSet> LoadKPIDataAsync(int itemID, int worksheetID, TaxSystem taxSystem, WorksheetStyle worksheetStyle);
        /// <summary>
        /// Returns the store ids for a worksheet and style.
        /// </summary>
        Task<IEnumerable<int>> GetWorksheetStores(int worksheetID, WorksheetStyle worksheetStyle);
    }
}
