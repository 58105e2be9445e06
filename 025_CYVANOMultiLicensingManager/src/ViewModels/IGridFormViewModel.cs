/*
 * Describes the view model behind a grid form. It holds the data source kind, the bound grid data,
 * an active/inactive status filter and the search text and label. It can add a sort key, give a
 * column's type and caption, select a record by ID and report the store ID.
 */
using MELDADEX.Central.Manager.ViewModels;
using System;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    public interface IGridFormViewModel
    {
        DataSourceKind DataSourceKind { get; }
        object GridDataSource { get; set; }
        StatusInfo GridStatus { get; }
        string SearchText { get; set; }
        string SearchLabel { get; set; }

        /// <summary>
        /// Each call adds one column key with its direction.
        /// </summary>
        void AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc);

        Type GetColumnType(string columnKey);

        string GetColumnCaption(string columnKey);

        void SelectRecordWithID(int itemId);

        int StoreID { get; }
    }
}
