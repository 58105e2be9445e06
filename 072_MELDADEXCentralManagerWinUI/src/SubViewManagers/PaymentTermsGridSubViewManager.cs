/*
 * Configures the payment terms list grid and opens a modal detail form for adding or editing a
 * term. Initialize must run first, storing the parent form and controller that
 * OpenAddOrEditPaymentTermsForm uses for AddRecord and EditRecord. OnListGridInitializeLayoutAsync
 * gives each of six known columns a caption and starting width. It hides ID and SyncGuid
 * completely, and hides any other column while leaving it in the chooser. GetGridLayout returns a
 * new one-band description of six columns on each call.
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
    public class PaymentTermsGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;

        public void AddRecord()
        {
            // Sends 0 in place of a row key, using the same form path as EditRecord.
            this.OpenAddOrEditPaymentTermsForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Payment terms hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // ID is read with an unboxing cast, so the value must be a boxed int; a boxed long or
            // a null value throws.
            this.OpenAddOrEditPaymentTermsForm((int)rowData["ID"]);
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
            // Only band 0 is visited, so columns of any child band keep their default settings.
            foreach (UltraGridColumn col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "ID":
                        col.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;
                    case "Code":
                        // These widths are only starting sizes. No MinWidth or MaxWidth is set, so
                        // the user can still resize the columns. The six visible widths total 150
                        // + 350 + 4 × 100 = 900.
                        col.Width = 150;
                        col.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case "Name":
                        col.Width = 350;
                        col.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    case "Inactive":
                        col.Width = 100;
                        col.Header.Caption = AppResource.CARD_COLUMN_INACTIVE;
                        break;
                    case "DateDueType":
                        col.Width = 100;
                        col.Header.Caption = AppResource.COL_DATE_DUE_TYPE;
                        break;
                    case "GracePeriod":
                        col.Width = 100;
                        col.Header.Caption = AppResource.COL_GRACE_PERIOD;
                        break;
                    case "MinimumPayment":
                        col.Width = 100;
                        col.Header.Caption = AppResource.COL_MIN_PAYMENT;
                        break;
                    // SyncGuid is excluded from the chooser as well as hidden, so users cannot
                    // show it. The default branch below only hides a column.
                    case "SyncGuid":
                        col.ExcludeFromColumnChooser = Infragistics.Win.UltraWinGrid.ExcludeFromColumnChooser.True;
                        col.Hidden = true;
                        break;
                    default:
                        col.Hidden = true;
                        break;
                }
            }

            return System.Threading.Tasks.Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            rrListLayout layout = new rrListLayout();
            rrGridBand band0 = layout.AddBand();

            // The integer after each key runs from 0 to 5 in the order the columns are added, with
            // widths from 50 to 100.
            band0.AddColumn(new rrGridColumn("Code", 0, 50, true, true, false));
            band0.AddColumn(new rrGridColumn("Name", 1, 100, true, true, false));
            band0.AddColumn(new rrGridColumn("Inactive", 2, 70, true, false, false));
            band0.AddColumn(new rrGridColumn("DateDueType", 3, 70, true, false, false));
            band0.AddColumn(new rrGridColumn("GracePeriod", 4, 70, true, false, false));
            band0.AddColumn(new rrGridColumn("MinimumPayment", 5, 80, true, false, false));

            return layout;
        }

        private void OpenAddOrEditPaymentTermsForm(int id)
        {
            // The dialog is modal, with the parent form as Owner, and ShowDialog returns once the
            // form closes.
            var form = new PaymentTermDetailForm(this._controller.GenerateDataContextForRowWithId(id, false)) { Owner = _parentForm };
            form.ShowDialog();
        }
    }
}
