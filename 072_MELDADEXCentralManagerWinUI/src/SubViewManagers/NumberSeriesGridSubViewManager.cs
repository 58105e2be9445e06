/*
 * Sets up the number series list grid and opens a modal detail form to add or edit a series.
 * Initialize must supply the parent form and controller before AddRecord or EditRecord runs. Both
 * of those route through OpenAddOrEditDepartmentForm, which builds the form's data context.
 * OnListGridInitializeLayoutAsync switches the grid to external single-column sorting and column
 * auto-fit, then captions six columns. GetGridLayout describes six columns in the order they are
 * added.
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
    public sealed class NumberSeriesGridSubViewManager : IGridSubViewManger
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
            // ExternalSortSingle shows a sort indicator on one column at a time but does not
            // reorder the rows itself, so any ordering has to come from outside the grid.
            layout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            // ResizeAllColumns stretches or shrinks the visible columns to fill the grid's width,
            // so no horizontal scrolling is needed.
            layout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;

            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    // ID is both hidden and excluded from the chooser. Keys that reach the default
                    // branch below are only hidden, so they can still be shown again from the
                    // chooser.
                    case "ID":
                        column.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;

                    case "Code":
                        column.Header.Caption = AppResource.FRM_SELECT_CODE;
                        break;

                    case "Name":
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;

                    case "Inactive":
                        column.Header.Caption = AppResource.LBL_INACTIVE;
                        break;

                    case "Prefix":
                        column.Header.Caption = AppResource.LBL_PREFIX;
                        break;

                    case "NoOfDigit":
                        column.Header.Caption = AppResource.LBL_NOOFDIGIT;
                        break;

                    case "LastUsed":
                        column.Header.Caption = AppResource.LBL_LASTUSED;
                        break;

                    default:
                        column.Hidden = true;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            var layout = new rrListLayout();
            var band1 = layout.AddBand();

            // The integer after each key runs from 0 to 5 in the order the columns are added.
            // Widths range from 50 for Code to 100 for Name.
            band1.AddColumn(new rrGridColumn("Code", 0, 50, true, true, false));
            band1.AddColumn(new rrGridColumn("Name", 1, 100, true, true, false));
            band1.AddColumn(new rrGridColumn("Inactive", 2, 70, true, false, false));
            band1.AddColumn(new rrGridColumn("Prefix", 3, 50, true, false, false));
            band1.AddColumn(new rrGridColumn("NoOfDigit", 4, 70, true, false, false));
            band1.AddColumn(new rrGridColumn("LastUsed", 5, 80, true, false, false));

            return layout;
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // ID is read with an unboxing cast, so the value must be a boxed int. AddRecord
            // reaches the same method with 0 instead.
            this.OpenAddOrEditDepartmentForm(id: (int)rowData["ID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Number Series hasn't been implemented yet");
        }

        void IGridSubViewManger.AddRecord()
        {
            this.OpenAddOrEditDepartmentForm(id: 0);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        private void OpenAddOrEditDepartmentForm(int id)
        {
            // Owner ties the modal dialog to the parent form, and ShowDialog returns only after
            // the dialog closes.
            var form = new NumberSeriesDetailForm(dataContext: this._controller.GenerateDataContextForRowWithId(id, false)) { Owner = _parentForm };
            form.ShowDialog();
        }
    }
}
