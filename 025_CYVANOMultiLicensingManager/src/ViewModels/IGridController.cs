
/*
 * Defines the controller that feeds and drives a grid form. InitializeAsync binds it to an
 * IGridFormViewModel. GetDataAsync and GetALLStoreDataAsync then load the data, and
 * DeleteDataAsync removes a row. Per-row checks decide whether a row can be selected and which
 * actions it allows. Sort and search hooks, one-time code helpers and a session check complete it,
 * and refresh and selection come from IParentGridManipulator.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    public interface IGridController : IParentGridManipulator
    {
        string Title { get; }

        string RowIdKey { get; }
        Task InitializeAsync(IGridFormViewModel gridFormViewModel);
        Task<DataSet> GetDataAsync();
        Task<DataTable> GetALLStoreDataAsync();
        /// <summary>
        /// The fields dictionary identifies the row, and the bool reports whether the delete
        /// happened.
        /// </summary>
        Task<bool> DeleteDataAsync(IDictionary<string, object> fields);

        void OnBeforeSortChange(KeyAndOrder[] selectedColumns);
        void OnSearchValueChanged();
        bool IsRowSelectable(IDictionary<string, object> rowData);
        /// <summary>
        /// Returns OperationPermission flags for one row, so allowed actions can differ row by row.
        /// </summary>
        OperationPermission GetOperationPermissions(IDictionary<string, object> rowData);
        /// <summary>
        /// Settable base filter text, separate from the view model's read-only BasicFilter.
        /// </summary>
        string BaseBasicFilter { get; set; }
        string GetOTPEmails();
        string GetOTPResetStoreEmails();
        string VerifyOTP(string OTP);
        string SessionValidate();
    }
}
