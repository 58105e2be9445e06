/*
 * Configures the POS user role list grid and opens a modal detail form to add or edit a role.
 * Initialize stores the parent form and controller that OpenAddOrEditApplicationRoleForm uses
 * later, so it has to be called before AddRecord or EditRecord. OnListGridInitializeLayoutAsync
 * captions the code, name and over/short limit columns and hides the rest.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using System.Collections.Generic;
using System;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// All interface members are public, so each can also be called on the concrete type, and the
    /// class is not sealed.
    /// </summary>
    public class POSUserRolesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;

        public void AddRecord()
        {
            this.OpenAddOrEditApplicationRoleForm(id: 0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // Convert.ToInt32 accepts any convertible ID value. For example, a boxed long 7
            // becomes 7, and a null value becomes 0, the same id that AddRecord sends.
            this.OpenAddOrEditApplicationRoleForm(id: Convert.ToInt32(rowData["ID"]));
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        public System.Threading.Tasks.Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only band 0 is visited, so the columns of any child band are left untouched.
            foreach (UltraGridColumn col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "ID":
                        col.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;
                    case "Code":
                        col.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case "Name":
                        col.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    case "MaxOverShortAmount":
                        col.Header.Caption = AppResource.RD_LIMIT_AMT;
                        // Format "c" renders the amount as currency, using the current culture's
                        // symbol and decimal places.
                        col.Format = "c";
                        break;
                    case "MaxOverShortPercent":
                        col.Header.Caption = AppResource.RD_LIMIT_PERCENT;
                        break;
                    // Unlisted columns are hidden but stay available in the column chooser, unlike
                    // ID.
                    default:
                        col.Hidden = true;
                        break;
                }
            }

            return System.Threading.Tasks.Task.FromResult(0);
        }



        public rrListLayout GetGridLayout()
        {
            return null;
        }

        private void OpenAddOrEditApplicationRoleForm(int id)
        {
            // Owner keeps the dialog above the parent form, and ShowDialog blocks until it closes.
            var form = new POSUserRolesDetailForm(this._controller.GenerateDataContextForRowWithId(id, false)) { Owner = _parentForm };
            form.ShowDialog();
        }
    }
}
