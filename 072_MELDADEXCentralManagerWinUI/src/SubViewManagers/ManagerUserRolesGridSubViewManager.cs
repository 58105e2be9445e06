/*
 * Configures a grid listing user roles and opens the role detail form for adding or editing.
 * Initialize stores the host form and controller that the other members need, so it must run
 * first. Adding and editing both build a data context from the controller, mark it with Central
 * privileges and show the detail form modally, owned by the host form; adding passes id 0.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// Most interface members are implemented explicitly, so they can be called only through an
    /// IGridSubViewManger reference; DeleteRecord and GetGridLayout are public.
    /// </summary>
    public sealed class ManagerUserRolesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;

        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditApplicationRoleForm(0);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying hasn't been implemented yet");
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // The row's ID value selects the record to edit, while AddRecord passes 0 instead.
            int id = Convert.ToInt32(rowData["ID"]);
            OpenAddOrEditApplicationRoleForm(id);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
        }

        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        private void OpenAddOrEditApplicationRoleForm(int id)
        {
            var utilityEditContext = (UserRolesDetailContext)_controller.GenerateDataContextForRowWithId(id);
            utilityEditContext.PrivilegesType = PrivilegesType.Central;
            // Setting Owner ties the modal form to the host form, and ShowDialog blocks until the
            // user closes it.
            new CentralUserRoleDetailForm(utilityEditContext) { Owner = _parentForm }.ShowDialog();
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // ID is hidden and excluded from the column chooser, Code and Name get localized
            // captions, and every other column is hidden but can still be shown through the
            // chooser.
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "ID":
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;

                    case "Code":
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        break;

                    case "Name":
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;

                    default:
                        column.Hidden = true;
                        break;
                }
            }
            // Returns an already completed task because the column setup runs synchronously.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }
    }
}
