/*
 * Adapts the shared grid form to purchase and transfer order rows. Initialize stores the owning
 * form and the controller. The layout callback gives known columns localized captions and hides
 * every other column. Add and edit both open a modal order detail form built from a context the
 * controller makes for an id. Initialize must run before AddRecord or EditRecord, because both use
 * the stored fields. Copy only shows a message, Delete throws NotSupportedException, and
 * GetGridLayout returns null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Forms;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class PurchaseAndTransferOrdersGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Set as Owner of each detail dialog opened from this grid.
        /// </summary>
        private Form _parentForm;
        /// <summary>
        /// Builds the data context for a given row id, used by OpenAddOrEditPurchaeOrderForm.
        /// </summary>
        private IGridController _controller;
        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
        }

        System.Threading.Tasks.Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only the first band is configured, so any child band keeps its default layout.
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    // Hidden and excluded from the column chooser, so the user cannot show it
                    // again.
                    case "SyncGuid":
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                    case "StoreName":
                        column.Header.Caption = AppResource.CAP_STORE_NAME;
                        break;
                    case "Number":
                        column.Header.Caption = AppResource.SALESREP_COLUMN_NUMBER;
                        break;
                    case "SupplierCode":
                        column.Header.Caption = AppResource.COL_SUPPLIER_CODE;
                        break;
                    case "SupplierName":
                        column.Header.Caption = AppResource.COL_SUPPLIER_NAME;
                        break;
                    case "ShipTo":
                        column.Header.Caption = AppResource.ORDERCARD_LBL_SHIPTO;
                        break;
                    case "OrderDate":
                        column.Header.Caption = AppResource.ORDERCARD_LBL_ORDERDATE;
                        break;
                    case "RequiredDate":
                        column.Header.Caption = AppResource.LBL_REQ_DATE;
                        break;
                    case "Reference":
                        column.Header.Caption = AppResource.COL_REF;
                        break;
                    case "Status":
                        column.Header.Caption = AppResource.LBL_STATUS;
                        break;
                    case "DelStatus":
                        column.Header.Caption = AppResource.COL_CAP_DELVERYSTATUS;
                        break;
                    case "InvStatus":
                        column.Header.Caption = AppResource.COL_CAP_INVOICESTATUS;
                        break;
                    case "DocSource":
                        column.Header.Caption = AppResource.COL_ORDER_SOURCE;
                        break;
                    case "MatrixLayout":
                        column.Header.Caption = AppResource.COL_MATRIX_LAYOUT;
                        break;
                    case "SupplierDocNo":
                        column.Header.Caption = AppResource.LBL_ORDER_NO;
                        break;
                    case "PurchaserCode":
                        column.Header.Caption = AppResource.MERCH_PURCHASERS;
                        break;
                    //hidden group
                    case "DocType":
                    case "PurchaserID":
                    case "AutoID":
                    case "StoreID":
                    case "ID":
                        // These id and type columns are both hidden and removed from the chooser.
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                    // Unlisted columns are hidden but stay in the column chooser, unlike SyncGuid
                    // and the id group, so a user can still show them.
                    default:
                        column.Hidden = true;
                        break;
                }
            }

            // All work above is synchronous, so an already completed task is returned.
            return System.Threading.Tasks.Task.FromResult(0);
        }

        public rrListLayout GetGridLayout() => null;

        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // The row must hold a boxed int under "AutoID"; any other boxed type makes the cast
            // throw InvalidCastException.
            OpenAddOrEditPurchaeOrderForm((int)rowData["AutoID"]);
        }
        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            _ = MessageBox.Show("Copying department hasn't been implemented yet");
        }

        public void DeleteRecord(IDictionary<string, object> rowData) { throw new NotSupportedException(); }

        void IGridSubViewManger.AddRecord()
        {
            // Passes 0 where EditRecord passes the row's AutoID.
            OpenAddOrEditPurchaeOrderForm(0);
        }

        private void OpenAddOrEditPurchaeOrderForm(int id)
        {
            var newForm = new PurchaseOrderDetailForm(_controller.GenerateDataContextForRowWithId(id));

            newForm.Owner = _parentForm;
            // ShowDialog blocks until the detail form closes, and the grid is not refreshed
            // afterwards.
            newForm.ShowDialog();
        }
    }
}
