/*
 * Configures the central user roles list grid and opens a modal role detail form for add and edit.
 * Initialize must run first, since the form's data context comes from the stored controller. Every
 * context is restricted to central manager privileges before the form receives it.
 */
namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinGrid;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.ViewModels;
    using Forms;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using MELDADEX.Central.Models.Enums;
    using Forms.Layout;

    public sealed class CentralUserRolesGridSubViewManager : IGridSubViewManger
    {
        #region Fields

        private Form _parentForm;
        private IGridController _controller;

        #endregion Fields

        #region Methods

        void IGridSubViewManger.AddRecord()
        {
            OpenAddOrEditApplicationRoleForm(id: 0);
        }

        private void OpenAddOrEditApplicationRoleForm(int id)
        {
            // The controller must return a UserRolesDetailContext, or the cast throws.
            // PrivilegesType is set before the form is built, so the form starts with that value.
            var dataContext = (UserRolesDetailContext)_controller.GenerateDataContextForRowWithId(id);
            dataContext.PrivilegesType = PrivilegesType.OnlyCentralManager;
            new CentralUserRoleDetailForm(dataContext) { Owner = _parentForm }.ShowDialog();
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying hasn't been implemented yet");
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // Convert.ToInt32 accepts an ID boxed as any convertible numeric type or as a numeric
            // string, unlike a direct unboxing cast.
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

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only Code and Name stay visible. ID is hidden and kept out of the column chooser,
            // and any other column is hidden but still offered in the chooser.
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "ID":
                        col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;

                    case "Code":
                        col.Header.Caption = AppResource.COL_CAP_CODE;
                        break;

                    case "Name":
                        col.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;

                    default:
                        col.Hidden = true;
                        break;
                }
            }
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        #endregion Methods
    }
}
