/*
 * Connects a unit-of-measure list grid to a shared grid controller by setting which columns show
 * and their localized captions, and by opening a modal detail form for add and edit. Initialize
 * must run first, since the helper uses the stored controller and parent form. AddRecord passes ID
 * 0 and EditRecord passes the row's ID to that one helper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public class UnitOfMeasuresGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Set by Initialize and used as the owner of each detail dialog.
        /// </summary>
        private Form _parentForm;
        private IGridController _controller;

        #region Methods

        public void AddRecord()
        {
            OpenAddOrEditUOMForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying hasn't been implemented yet");
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotSupportedException();
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // Row data must hold an "ID" key; Convert.ToInt32 turns a boxed number or numeric text
            // such as "7" into 7.
            OpenAddOrEditUOMForm(Convert.ToInt32(rowData["ID"]));
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only the first band is set up, and any column outside the four known keys is hidden.
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "ID":
                        // ID stays in the row data for editing but cannot be shown, even through
                        // the column chooser.
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                    case "Code":
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case "Name":
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    case "Inactive":
                        column.Header.Caption = AppResource.CARD_COLUMN_INACTIVE;
                        break;
                    default:
                        column.Hidden = true;
                        break;
                }
            }

            // Nothing here awaits, so an already-completed task is returned.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        #endregion

        #region Helpers

        private void OpenAddOrEditUOMForm(int id)
        {
            // The controller builds the form's data context for this ID; ShowDialog then blocks
            // until the form closes.
            var dataContext = _controller.GenerateDataContextForRowWithId(id, false);
            var uomForm = new Forms.UnitOfMeasuresDetailForm(dataContext);
            uomForm.Owner = _parentForm;
            uomForm.ShowDialog();
        }

        #endregion
    }
}
