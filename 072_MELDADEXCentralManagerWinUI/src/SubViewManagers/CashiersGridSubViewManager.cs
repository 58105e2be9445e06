/*
 * Configures the cashier list grid and opens a modal detail form for adding or editing a cashier.
 * Initialize stores the parent form and grid controller. It must run before AddRecord or
 * EditRecord, because both go through OpenAddOrEditCashierForm, which asks that controller for a
 * data context. OnListGridInitializeLayoutAsync captions six known columns of the first band and
 * hides all others. GetGridLayout returns a separate one-band column description with its own
 * hidden flags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// Most interface members are implemented explicitly, so they can only be called through an
    /// IGridSubViewManger reference; GetGridLayout and DeleteRecord are public and can also be
    /// called on the concrete type.
    /// </summary>
    public sealed class CashiersGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Becomes the Owner of each detail dialog; it stays null until Initialize runs.
        /// </summary>
        private Form _parentForm;
        /// <summary>
        /// Builds the data context handed to the detail form. It is null until Initialize runs, so
        /// calling AddRecord or EditRecord earlier throws NullReferenceException.
        /// </summary>
        private IGridController _controller;

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only band 0 is visited, so columns of any child band keep their default captions and
            // visibility.
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                // String switch cases compare exactly and case-sensitively. For example, a column
                // keyed "name" would fall to the default branch and be hidden.
                switch (column.Key)
                {
                    case "StoreIDString":
                        column.Header.Caption = AppResource.STORE_ID;
                        break;

                    case "Number":
                        column.Header.Caption = AppResource.LBL_USER_ID;
                        break;

                    case "Name":
                        column.Header.Caption = AppResource.MSG_LOGIN_NAME;
                        break;

                    case "Inactive":
                        column.Header.Caption = AppResource.LBL_INACTIVE;
                        break;

                    case "POSRoleName":
                        column.Header.Caption = CentralResource.LBL_POSROLENAME;
                        break;

                    case "StoreManagerName":
                        column.Header.Caption = CentralResource.LBL_MANAGERROLENAME;
                        break;

                    // Any unlisted key is hidden and also left out of the column chooser, so the
                    // user cannot show it again from the grid.
                    default:
                        column.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }

            // The work is synchronous, so an already completed task satisfies the asynchronous
            // interface signature.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Builds a new layout on every call. All 24 columns are 100 wide, not fixed and offered in
        /// the chooser; only the hidden flag varies. Seven start hidden: Name, Number, Inactive,
        /// Telephone, StoreID, POSCode and StoreManagerCode.
        /// </summary>
        public rrListLayout GetGridLayout()
        {
            var layout = new rrListLayout();
            var band1 = layout.AddBand();

            band1.AddColumn(key: "ID", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "Name", width: 100, hidden: true, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "Number", width: 100, hidden: true, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "Inactive", width: 100, hidden: true, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "Telephone", width: 100, hidden: true, excludeFromColumnChooser: false, isFixed: false);  
            band1.AddColumn(key: "HQID", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "LastUpdated", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "StoreID", width: 100, hidden: true, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "Password", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "FloorLimit", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "ReturnLimit", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "CashDrawerNumber", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);  
            band1.AddColumn(key: "SecurityLevel", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "Privileges", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "EmailAddress", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "FailedLogonAttempts", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);   
            band1.AddColumn(key: "MaxOverShortAmount", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "MaxOverShortPercent", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "OverShortLimitType", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "PasswordChangedDate", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);  
            band1.AddColumn(key: "PasswordResetFlag", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "POSTaskpad", width: 100, hidden: false, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "POSCode", width: 100, hidden: true, excludeFromColumnChooser: false, isFixed: false);
            band1.AddColumn(key: "StoreManagerCode", width: 100, hidden: true, excludeFromColumnChooser: false, isFixed: false);  

            return layout;
        }

        /// <summary>
        /// The key is read from AutoID, not ID. The unboxing cast needs a boxed int, so a boxed
        /// long or a null value throws, and a missing key throws KeyNotFoundException.
        /// </summary>
        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            this.OpenAddOrEditCashierForm(id:  (int)rowData["AutoID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Cashier hasn't been implemented yet");
        }

        /// <summary>
        /// Sends 0 in place of a row key through the same form path that editing uses; what 0
        /// produces is up to the controller.
        /// </summary>
        void IGridSubViewManger.AddRecord()
        {
            this.OpenAddOrEditCashierForm(id: 0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Owner keeps the dialog attached to the parent form, and ShowDialog blocks until the user
        /// closes it. The second argument to GenerateDataContextForRowWithId is false for both
        /// adding and editing.
        /// </summary>
        private void OpenAddOrEditCashierForm(int id)
        {
            var form = new CashierDetailForm(dataContext: this._controller.GenerateDataContextForRowWithId(id, false)) { Owner = _parentForm };
            form.ShowDialog();
        }
    }
}
