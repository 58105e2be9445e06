/*
 * Sets up the payment term list grid and opens a modal detail form to add or edit a term.
 * Initialize stores the parent form and controller, and both EditRecord and AddRecord rely on them
 * through OpenAddOrEditForm. OnListGridInitializeLayoutAsync pins Code and Name to fixed widths,
 * captions Inactive, and hides every other column while also removing it from the chooser.
 * GetGridLayout describes six columns with positions and widths.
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
    public sealed class PayTermGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;

        void IGridSubViewManger.Initialize(System.Windows.Forms.Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only the first band's columns are configured.
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "ID":
                        column.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;

                    // Width is set first and then copied into MinWidth and MaxWidth, which stops
                    // the user from resizing the column. With 150, the minimum, maximum and Tag
                    // all become 150. Moving these assignments above the Width line would copy the
                    // column's previous width instead.
                    case "Code":
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        column.Width = 150;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        // Tag stores the chosen width as a boxed int on the column itself.
                        column.Tag = column.Width;
                        break;

                    case "Name":
                        // Name is pinned the same way as Code, at 300. Setting the caption after
                        // the width here makes no difference to the result.
                        column.Width = 300;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Tag = column.Width;
                        column.Header.Caption = AppResource.LBL_PROPERTYNAME;
                        break;

                    case "Inactive":
                        column.Header.Caption = AppResource.LBL_INACTIVE;
                        break;
                    // Every other key, including ID-like or extra data columns, is hidden and
                    // dropped from the chooser, so the user cannot bring it back.
                    default:
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                        break;
                }
            }

            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            var layout = new rrListLayout();
            var band1 = layout.AddBand();

            // The integer after each key runs from 0 to 5 in the order the columns are added, with
            // widths from 50 to 100.
            band1.AddColumn(new rrGridColumn("Code", 0, 50, true, true, false));
            band1.AddColumn(new rrGridColumn("Name", 1, 100, true, true, false));
            band1.AddColumn(new rrGridColumn("Inactive", 2, 70, true, false, false));
            band1.AddColumn(new rrGridColumn("DateDueType", 3, 70, true, false, false));
            band1.AddColumn(new rrGridColumn("GracePeriod", 4, 70, true, false, false));
            band1.AddColumn(new rrGridColumn("MinimumPayment", 5, 80, true, false, false));

            return layout;
        }

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // ID is read with an unboxing cast, so the value must be a boxed int. AddRecord
            // reaches the same form with 0.
            this.OpenAddOrEditForm(id: (int)rowData["ID"]);
        }

        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Payment Term hasn't been implemented yet");
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        void IGridSubViewManger.AddRecord()
        {
            this.OpenAddOrEditForm(id: 0);
        }

        private void OpenAddOrEditForm(int id)
        {
            // ShowDialog blocks until the form closes, and Owner ties the dialog to the parent
            // form.
            var form = new PayTermDetailForm(dataContext: this._controller.GenerateDataContextForRowWithId(id, false)) { Owner = _parentForm };
            form.ShowDialog();
        }
    }
}
