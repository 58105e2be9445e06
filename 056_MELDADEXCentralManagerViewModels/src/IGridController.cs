/*
 * Declares a list screen's controller on top of IParentGridManipulator. InitializeAsync binds it
 * to its grid form, GetDataAsync supplies the rows as a DataSet, and DeleteDataAsync removes a row
 * given its field values. The search, sort and extended-search members react to what the user
 * types or reorders.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Manager.ViewModels.Grid;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A list screen's controller: loads its data, filters, searches, sorts and deletes rows, and
    /// opens the detail context of a row.
    /// </summary>
    public interface IGridController : IParentGridManipulator
    {
        string Title { get; }
        string RowIdKey { get; }
        string BaseBasicFilter { get; set; }
        int DefaultStoreIndex { get; set; }
        int stdSearchHitCount { get; set; }
        bool extendedSearchIsActive { get; set; }

        Task InitializeAsync(IGridFormViewModel gridFormViewModel);
        Task<DataSet> GetDataAsync();
        Task<bool> DeleteDataAsync(IDictionary<string, object> fields);
        Task<IEnumerable<StoreModel>> GetStoreList();

        void OnBeforeSortChange(KeyAndOrder[] selectedColumns);
        void OnSearchValueChanged();
        void PauseOnSearchValueChanged();
        void SearchText(bool isExtendedSearching = false);
        Task PerformExtendedSearchAsync(string columnKey, string searchText);
        /// <summary>
        /// Same as PerformExtendedSearchAsync, but also takes the lookup codes currently on the
        /// grid.
        /// </summary>
        Task PerformExtendedSearchByReorderNumberAsync(string columnKey, string searchText, List<string> listOfILCOnGrid);
        bool IsRowSelectable(IDictionary<string, object> rowData);
        /// <summary>
        /// Answers from one row's field values which operations are allowed on that row.
        /// </summary>
        OperationPermission GetOperationPermissions(IDictionary<string, object> rowData);
    }
}
