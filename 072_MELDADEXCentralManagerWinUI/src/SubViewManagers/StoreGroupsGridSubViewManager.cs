/*
 * Shows the store-groups list and opens StoreGroupsDetailForm modally for adding or editing a
 * group. Initialize saves the parent form and controller, and OpenAddOrEditDiscountForm later
 * reads them to build the form's data context from an id. The grid shows only Code and Description
 * captioned; ID is hidden for good, and any other column is hidden but can be picked again from
 * the column chooser.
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
    /// Manager class for handling the store groups grid container.
    /// </summary>
    /// This manager is made to handle the tab for store groups in the 
    /// <see cref="TablesMasterForm"/>.
    public sealed class StoreGroupsGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Filled only by Initialize, which must precede AddRecord or EditRecord.
        /// </summary>
        private Form _parentForm;
        private IGridController _controller;

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        public void AddRecord()
        {
            // Passes 0 instead of a row's ID, so the same helper serves adding.
            OpenAddOrEditDiscountForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Store Group hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // Requires "ID" to be present and to hold a boxed int, or the cast throws.
            OpenAddOrEditDiscountForm((int)rowData["ID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotSupportedException();
        }

        private void OpenAddOrEditDiscountForm(int id)
        {
            // Despite the method's name, this opens StoreGroupsDetailForm; ShowDialog blocks until
            // it closes.
            var form = new StoreGroupsDetailForm(_controller.GenerateDataContextForRowWithId(id, false))
            {
                Owner = _parentForm
            };
            form.ShowDialog();
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Sorting by header clicks is left to external code across multiple columns, and all
            // columns stretch to fill the grid width.
            layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortMulti;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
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
                    case "Description":
                        column.Header.Caption = AppResource.FLD_ITEM_DESC;
                        break;
                    // Hidden but not excluded, so a user can re-show these columns.
                    default:
                        column.Hidden = true;
                        break;
                }
            }

            // Completes synchronously.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }
    }
}
