/*
 * Configures a grid that lists invoice and credit note records, and opens a modal detail form to
 * add or edit one of them. Initialize stores the owning form and the grid controller. Both must be
 * set before AddRecord or EditRecord, because the shared helper asks the controller for a
 * DetailContext and makes the parent form the dialog's owner. The layout handler gives the known
 * columns of the first band localized captions and hides every other column.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.WinUI.Forms;
using Form = System.Windows.Forms.Form;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class InvoicesAndCreditNotesGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        /// <summary>
        /// Builds the DetailContext for a row id. It stays null until Initialize runs, so calling
        /// Add or Edit before that fails with a NullReferenceException.
        /// </summary>
        private IGridController _controller;
        public void AddRecord()
        {
            // Id 0 goes down the same path as an edit; only the id handed to the controller
            // differs.
            OpenAddOrEditPurchaeOrderForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            System.Windows.Forms.MessageBox.Show("Copying department hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // The AutoID value is unboxed directly to int. A null cell therefore throws
            // NullReferenceException, and a value boxed as another numeric type, such as long,
            // throws InvalidCastException.
            OpenAddOrEditPurchaeOrderForm((int)rowData["AutoID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new System.NotImplementedException();
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        /// <summary>
        /// Runs synchronously over the first band only, so child bands keep their defaults. Column
        /// keys are matched against PurchaseOrderModel property names. Any column without a case,
        /// including one added to the model later, ends up hidden but is not excluded from the
        /// column chooser.
        /// </summary>
        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (var col in layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case PurchaseOrderModel.Property.StoreName:
                        col.Header.Caption = MELDADEX.APP.Resources.AppResource.CAP_STORE_NAME;
                        break;
                    case PurchaseOrderModel.Property.Number:
                        col.Header.Caption = MELDADEX.APP.Resources.AppResource.SALESREP_COLUMN_NUMBER;
                        break;
                    case PurchaseOrderModel.Property.SupplierCode:
                        col.Header.Caption = MELDADEX.APP.Resources.AppResource.ITEMPRICE_LBL_SUPPLIER;
                        break;
                    case PurchaseOrderModel.Property.SupplierInvNo:
                        col.Header.Caption = MELDADEX.APP.Resources.AppResource.COL_INVOICE_NO;
                        break;
                    case PurchaseOrderModel.Property.SupplierInvDate:
                        col.Header.Caption = MELDADEX.APP.Resources.AppResource.COL_INVOICE_DATE;
                        break;
                    case PurchaseOrderModel.Property.DatePosted:
                        col.Header.Caption = MELDADEX.APP.Resources.AppResource.COL_CAP_POSTING_DATE;
                        break;
                    case PurchaseOrderModel.Property.Reference:
                        col.Header.Caption = MELDADEX.APP.Resources.AppResource.COL_REF;
                        break;
                    case PurchaseOrderModel.Property.PurchaserCode:
                        col.Header.Caption = MELDADEX.APP.Resources.AppResource.MERCH_PURCHASERS;
                        break;
                    default:
                        col.Hidden = true;
                        break;
                }
            }
            // All work is already done, so a completed task is returned.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        /// <summary>
        /// AddRecord and EditRecord both call this helper. It asks the controller for the row's
        /// DetailContext, shows InvoicesDetailForm modally with the parent form as owner, and
        /// returns only when the dialog closes. The dialog result is not read.
        /// </summary>
        private void OpenAddOrEditPurchaeOrderForm(int id)
        {
            DetailContext model = _controller.GenerateDataContextForRowWithId(id, false);

            var purchaseOrderForm = new InvoicesDetailForm(model) {Owner = _parentForm};

            purchaseOrderForm.ShowDialog();

        }
    }
}
