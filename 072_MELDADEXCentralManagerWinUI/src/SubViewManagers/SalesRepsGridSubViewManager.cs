/*
 * Configures the sales rep list grid and opens a modal detail form to add or edit a rep.
 * Initialize keeps the parent form and stores the controller in _manipulator.
 * OpenAddOrEditSalesRepForm then uses _manipulator to build the form's data context for both
 * AddRecord and EditRecord. The explicit interface implementation of
 * OnListGridInitializeLayoutAsync hides AutoID and captions Name, Telephone and Number.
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
    public sealed class SalesRepsGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        /// <summary>
        /// Holds the IGridController passed to Initialize and is null until then, so opening a form
        /// before Initialize throws NullReferenceException.
        /// </summary>
        private IGridController _manipulator;

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _manipulator = controller;
        }

        private void OpenAddOrEditSalesRepForm(int id)
        {
            // ShowDialog blocks until the form closes, and Owner keeps the dialog attached to the
            // parent form.
            var form = new SalesRepDetailForm(dataContext: this._manipulator.GenerateDataContextForRowWithId(id, false)) { Owner = _parentForm };
            form.ShowDialog();
        }

        /// <summary>
        /// This explicit implementation is the one invoked through an IGridSubViewManger reference.
        /// </summary>
        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                // There is no default branch, so columns with other keys keep whatever caption and
                // visibility the grid already gave them.
                switch (column.Key)
                {
                    case "AutoID":
                        // AutoID is hidden and excluded from the chooser, yet EditRecord still
                        // reads it from the row data.
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                        break;
                    case "Name":
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;

                    case "Telephone":
                        column.Header.Caption = AppResource.SALESREP_COLUMN_TELEPHONE;
                        break;

                    case "Number":
                        column.Header.Caption = AppResource.SALESREP_COLUMN_NUMBER;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        public void AddRecord()
        {
            // Sends 0 in place of a row key, using the same form path as EditRecord.
            this.OpenAddOrEditSalesRepForm(id: 0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Sales Rep. hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // AutoID is read with an unboxing cast, so the value must be a boxed int, and a
            // missing key throws KeyNotFoundException.
            this.OpenAddOrEditSalesRepForm(id: (int)rowData["AutoID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                if (column.Key == "AutoID")
                {
                    column.Hidden = true;
                }
                break;
            }

            return Task.FromResult(0);
        }
    }
}
