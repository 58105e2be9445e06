/*
 * Sets up the department list grid and opens a modal department detail dialog. Initialize stores
 * the owner form and controller that every dialog path uses, so it must run before them. Add and
 * edit build the dialog's context from a grid row id. Drill-down first checks rights, then builds
 * the context from the controller's data set using an ID key/value pair.
 */
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class DepartmentsGridSubViewManager : IGridSubViewManger, IGridSubViewManagerV2
    {
        private Form _parentForm;
        private IGridController _controller;

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (var column in layout.Bands[0].Columns)
            {
                // These layout-wide settings get the same values again on every pass of the loop.
                // They enable multi-column sorting on header clicks and fit all columns to the
                // grid width. Every cell is made read-only, so changes go through the detail
                // dialog.
                layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
                layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                column.CellActivation = Activation.NoEdit;
                switch (column.Key)
                {
                    case "Code":
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case "Name":
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    // ID is hidden and kept out of the chooser, but EditRecord still reads it from
                    // the row data.
                    case "ID":
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                    // Other columns are hidden but, unlike ID, remain in the column chooser.
                    default:
                        column.Hidden = true;
                        break;
                }
            }
            return Task.FromResult(0);
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // ID must hold a boxed int, or the cast throws before any form opens.
            OpenAddOrEditDepartmentForm((int)rowData["ID"]);
        }

        public rrListLayout GetGridLayout()
        {
            var layout = new rrListLayout();

            var band = layout.AddBand();

            band.AddColumn("HQID", 100, false, false, false);
            band.AddColumn("ID", 100, false, false, false);
            band.AddColumn("Code", 200, true, false, false);
            band.AddColumn("Name", 200, true, false, false);
            return layout;
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying department hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            // Id 0 refers to no existing department row.
            OpenAddOrEditDepartmentForm(0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        private void OpenAddOrEditDepartmentForm(int id, bool useDataSet = false)
        {
            if (useDataSet)
            {
                // The controller must also implement IGridMainpulatorCustom, otherwise this cast
                // throws InvalidCastException. The context is found by an "ID" key/value pair in
                // the controller's data set instead of by grid row.
                var deptDetailform = new DepartmentDetailForm(((IGridMainpulatorCustom)_controller).GenerateDataContextFromDataSet(new KeyValuePair<string, object>("ID", id)));
                deptDetailform.Owner = _parentForm;
                deptDetailform.ShowDialog();
            }
            else
            {
                // Path used by add and edit: the context comes from the grid row with the given
                // id.
                var deptDetailform = new DepartmentDetailForm(_controller.GenerateDataContextForRowWithId(id));
                deptDetailform.Owner = _parentForm;
                deptDetailform.ShowDialog();
            }
        }

        void IGridSubViewManagerV2.OpenByDrillDown(object field)
        {
            var _securityMgr = ServiceFactory.Default.Resolve<ISecurityManager>();
            // Checks the merchandising department right on a pool thread and blocks until the
            // result is available.
            var _hasMerchRights = Task.Run(async () => await _securityMgr.HasAccessRightsAsync(APP.Common.ManagerRights.Merchandising.MERCH_DEPT)).GetAwaiter().GetResult();
            if (_hasMerchRights || Helper.Global.LoggedUser.UserRoleID == (int)UserRole.Administrator)
            {
                // Field text that is not an integer returns silently. A parsed id opens the dialog
                // through the data-set path.
                if (int.TryParse(field.ToString(), out int deptID))
                    OpenAddOrEditDepartmentForm(deptID, true);
                return;
            }
            // Reached when the user has neither the department right nor the administrator role.
            ViewManagers.Dialog.HandleError(ResAppText.ErrorAccessDenied("Department"));
        }

        void IGridSubViewManagerV2.InitialzeRow(UltraGridRow row)
        {

        }
    }
}
