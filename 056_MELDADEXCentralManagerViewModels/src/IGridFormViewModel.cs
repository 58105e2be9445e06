using System;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The list screen as its grid controller sees it: data source, status filter, store, search
    /// text and column metadata.
    /// </summary>
    public interface IGridFormViewModel
    {
        DataSourceKind DataSourceKind { get; }
        object GridDataSource { get; set; }
        StatusInfo GridStatus { get; }
        int StoreID { get; }
        string SearchText { get; set; }
        string SearchLabel { get; set; }

        void AddSortedKey(string selectedColumnKey, bool isSelectedColumnDesc);

        Type GetColumnType(string columnKey);

        string GetColumnCaption(string columnKey);

        void SelectRecordWithID(object recordId);
    }
}
