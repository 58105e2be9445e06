/*
 * Sets up the shipping-methods list grid and opens a modal detail form for adding or editing a
 * row. Initialize stores the parent form and grid controller. Add and edit both go through
 * OpenAddOrEditShippingMethodForm, which asks the controller for a data context by id and shows
 * ShippingMethodsDetailForm owned by the parent. The layout callback runs synchronously and
 * captions the known columns.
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
    /// Manager class for handling the shipping methods grid container.
    /// </summary>
    /// This manager is made to handle the tab for shipping methods in the 
    /// <see cref="TablesMasterForm"/>.
    public sealed class ShippingMethodsGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Set only by Initialize and read when the detail form opens, so Initialize must run
        /// before any add or edit.
        /// </summary>
        private Form _parentForm;
        private IGridController _controller;

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        /// <summary>
        /// Explicitly implemented, so it is reachable only through an IGridSubViewManger reference.
        /// </summary>
        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // ExternalSortMulti allows sorting on several headers while leaving row ordering to
            // code outside the grid; ResizeAllColumns fits the columns to the grid width.
            layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortMulti;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    // ID is hidden and excluded from the column chooser, so a user cannot bring it
                    // back, yet EditRecord still reads it.
                    case "ID":
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                    case "Inactive":
                        column.Header.Caption = AppResource.LBL_INACTIVE;
                        break;
                    case "Code":
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case "Name":
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    // Other columns are hidden but stay in the column chooser, so a user can show
                    // them again.
                    default:
                        column.Hidden = true;
                        break;
                }
            }

            // The work is synchronous, so an already completed task is returned.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // Unboxing needs "ID" to hold a boxed int: a missing key throws KeyNotFoundException,
            // and a long or short value throws InvalidCastException.
            OpenAddOrEditShippingMethodForm((int)rowData["ID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Shipping Methods hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            // Passes 0 instead of a row's ID, so adding reuses the edit path; the controller
            // decides what 0 yields.
            OpenAddOrEditShippingMethodForm(0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotSupportedException();
        }

        private void OpenAddOrEditShippingMethodForm(int id)
        {
            var form = new ShippingMethodsDetailForm(_controller.GenerateDataContextForRowWithId(id, false))
            {
                Owner = _parentForm
            };
            // ShowDialog blocks until the detail form closes, and Owner ties the dialog to the
            // parent window.
            form.ShowDialog();
        }
    }
}
