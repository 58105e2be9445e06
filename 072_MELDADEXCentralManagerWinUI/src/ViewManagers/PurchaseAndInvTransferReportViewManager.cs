/*
 * Builds the data behind a printed purchase order or transfer-out report from a worksheet's
 * header, stores and line tables, and then previews it or emails it. GetData lazily creates a
 * two-table DataSet (Order and OrderEntry) through GetSchema, caches it and the active store list
 * in fields, and clears and refills them on every call. It adds one Order row with ID 1 and then
 * calls CreateEntry once per live entry and charge row, which appends the lines and keeps running
 * subtotal and tax sums. PrintPreviewOrder and EmailOrder both call GetData, render the same
 * report file, and reach SendEmail, either from the viewer's email button or directly.
 */
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.Services.Legacy;
using Debug = System.Diagnostics.Debug;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class PurchaseAndInvTransferReportViewManager
    {
        /// <summary>
        /// Injected query, settings and mail services; assigned once in the constructor.
        /// </summary>
        private readonly IStoreQueries _storeQueries;
        private readonly ISupplierQueries _supplierQuery;
        private readonly IItemQueries _itemqueries;
        private readonly ICurrencyQueries _currencyQueries;
        private readonly IRHSettings _settings;
        private readonly ISmtpClientHelper _smtpClientHelper;

        /// <summary>
        /// Active stores loaded on the first GetData call and reused on every later call.
        /// </summary>
        private IEnumerable<StoreModel> _stores;
        private SupplierModel _supplierModel;
        private CurrencyModel _currencyModel;
        /// <summary>
        /// Report DataSet created by GetSchema on first use; each GetData call clears and refills
        /// this same instance and returns it, so data from an earlier call does not survive a later
        /// one.
        /// </summary>
        private DataSet _dataset;

        public PurchaseAndInvTransferReportViewManager(IStoreQueries storeQueries, ISupplierQueries supplierQueries,
            IItemQueries itemQueries, ICurrencyQueries currencyQueries, IRHSettings settings, ISmtpClientHelper smtpClient)
        {
            _storeQueries = storeQueries;
            _itemqueries = itemQueries;
            _supplierQuery = supplierQueries;
            _currencyQueries = currencyQueries;
            _settings = settings;
            _smtpClientHelper = smtpClient;
        }

        /// <summary>
        /// Defines the report schema: a header table keyed on ID, an entry table keyed on its own
        /// ID, and a relation from Order.ID to OrderEntry.OrderID.
        /// </summary>
        private DataSet GetSchema()
        {
            var dataSet = new DataSet("DataSet");

            var orderTable = new DataTable("Order");
            var orderTableColumn = new DataColumn("ID", typeof(int));
            orderTable.Columns.Add(orderTableColumn);
            // The final true makes ID the primary key of the Order table.
            orderTable.Constraints.Add(new UniqueConstraint("OrderKey", new[] { orderTableColumn }, true));

            orderTable.Columns.Add(new DataColumn("StoreID", typeof(int)));
            orderTable.Columns.Add(new DataColumn("StoreName", typeof(string)));
            orderTable.Columns.Add(new DataColumn("StoreAddr1", typeof(string)));
            orderTable.Columns.Add(new DataColumn("StoreAddr2", typeof(string)));
            orderTable.Columns.Add(new DataColumn("DocType", typeof(int)));
            orderTable.Columns.Add(new DataColumn("Number", typeof(string)));
            orderTable.Columns.Add(new DataColumn("Status", typeof(int)));
            orderTable.Columns.Add(new DataColumn("StatusText", typeof(string)));
            orderTable.Columns.Add(new DataColumn("SupplierID", typeof(int)));
            orderTable.Columns.Add(new DataColumn("SupplierCode", typeof(string)));
            orderTable.Columns.Add(new DataColumn("SupplierName", typeof(string)));
            orderTable.Columns.Add(new DataColumn("DateCreated", typeof(DateTime)));
            orderTable.Columns.Add(new DataColumn("OrderDate", typeof(DateTime)));
            orderTable.Columns.Add(new DataColumn("RequiredDate", typeof(DateTime)));
            orderTable.Columns.Add(new DataColumn("Reference", typeof(string)));
            orderTable.Columns.Add(new DataColumn("AddrTo", typeof(string)));
            orderTable.Columns.Add(new DataColumn("ShipTo", typeof(string)));
            orderTable.Columns.Add(new DataColumn("PurchaserID", typeof(int)));
            orderTable.Columns.Add(new DataColumn("PurchaserCode", typeof(string)));
            orderTable.Columns.Add(new DataColumn("PurchaserName", typeof(string)));
            orderTable.Columns.Add(new DataColumn("Requisitioner", typeof(string)));
            orderTable.Columns.Add(new DataColumn("ShipViaName", typeof(string)));
            orderTable.Columns.Add(new DataColumn("FOBPoint", typeof(string)));
            orderTable.Columns.Add(new DataColumn("Freight", typeof(string)));
            orderTable.Columns.Add(new DataColumn("PayTermName", typeof(string)));
            orderTable.Columns.Add(new DataColumn("LocaleID", typeof(int)));
            orderTable.Columns.Add(new DataColumn("Comment", typeof(string)));

            orderTable.Columns.Add(new DataColumn("SubTotal", typeof(decimal)));
            orderTable.Columns.Add(new DataColumn("TaxAmount", typeof(decimal)));
            orderTable.Columns.Add(new DataColumn("TotalAmount", typeof(decimal)));

            var orderEntryTable = new DataTable("OrderEntry");
            var orderEntryTableColumn = new DataColumn("ID", typeof(int));
            orderEntryTable.Columns.Add(orderEntryTableColumn);
            orderEntryTable.Constraints.Add(new UniqueConstraint("OrderEntryKey", new[] { orderEntryTableColumn }, true));

            var orderIdCol = new DataColumn("OrderID", typeof(int));
            orderEntryTable.Columns.Add(orderIdCol);
            orderEntryTable.Columns.Add(new DataColumn("EntryCode", typeof(string)));
            orderEntryTable.Columns.Add(new DataColumn("OrderNumber", typeof(string)));
            orderEntryTable.Columns.Add(new DataColumn("Description", typeof(string)));
            orderEntryTable.Columns.Add(new DataColumn("Quantity", typeof(double)));
            orderEntryTable.Columns.Add(new DataColumn("Price", typeof(decimal)));
            // Expression column, so its value is computed from Price and Quantity; for example,
            // Price 10 and Quantity 3 give 30.
            orderEntryTable.Columns.Add(new DataColumn("Extended", typeof(decimal))
            {
                Expression = "Price*Quantity"
            });

            orderEntryTable.Columns.Add(new DataColumn("Comment", typeof(string)));

            orderEntryTable.Columns.Add(new DataColumn("TaxRate", typeof(float)));
            // Per-line tax computed as Price × TaxRate / 100 × Quantity; a null TaxRate makes the
            // result null.
            orderEntryTable.Columns.Add(new DataColumn("TaxAmount", typeof(float))
            {
                Expression = "(Price*TaxRate/100)*Quantity"
            });

            orderEntryTable.Columns.Add(new DataColumn("BinLocation", typeof(string)));

            dataSet.Tables.Add(orderTable);
            dataSet.Tables.Add(orderEntryTable);

            // The false argument means no foreign-key constraint is created; the relation only
            // links entries to their order.
            dataSet.Relations.Add(new DataRelation("OrderEntries", new[] { orderTableColumn }, new[] { orderIdCol }, false));

            // The default view over Order sorts by order number.
            dataSet.DefaultViewManager.DataViewSettings["Order"].Sort = "Number";

            return dataSet;
        }

        /// <summary>
        /// Returns the shared DataSet filled with one order and its lines; entries must not be
        /// null, while charges may be.
        /// </summary>
        public async Task<DataSet> GetData(WorksheetStyle style, WorksheetStoreModel[] worksheetStores,
            WorksheetHeaderPurchaseOrderModel orderHeader, DataTable entries, DataTable charges)
        {
            if (_dataset == null)
            {
                _dataset = GetSchema();
            }

            // Clears rows from both tables but keeps the schema, so the fixed ID 1 on the order
            // row does not collide with the previous call's row.
            _dataset.Clear();

            if (_stores == null)
            {
                _stores = await _storeQueries.GetFullActiveStoresAsync();
            }

            var locale = Thread.CurrentThread.CurrentCulture.LCID;
            // Only a purchase-order-planner worksheet with a supplier set loads the supplier and,
            // when it has a currency, that currency; the results are kept in the fields.
            if (style == WorksheetStyle.PurchaseOrderPurchaseOrderPlanner && orderHeader.SupplierID > 0)
            {
                _supplierModel = await _supplierQuery.GetSupplierByIdAsync(orderHeader.SupplierID);
                if (_supplierModel.CurrencyID > 0)
                {
                    _currencyModel = await _currencyQueries.GetCurrencyByIdAsync(_supplierModel.CurrencyID);
                    if (_currencyModel != null)
                    {
                        locale = _currencyModel.LocaleID;
                    }
                }
            }

            Debug.Assert(worksheetStores != null, "worksheetStores = null");
            // The predicate ends in || true, so First returns the first worksheet store for every
            // style; an empty array throws InvalidOperationException.
            var sourceStoreId = worksheetStores.First(ws => (style == WorksheetStyle.InventoryTransferTransferOrder && ws.Originator != 0) || true).StoreID;
            Debug.Assert(_stores != null, "stores = null");
            // Throws InvalidOperationException if the source store is not among the active stores.
            var storeEntry = _stores.First(s => s.ID == sourceStoreId);
            var orderRow = _dataset.Tables["Order"].NewRow();
            orderRow["ID"] = 1;
            // DataTable column names are matched case-insensitively, so this sets the LocaleID
            // column to 0.
            orderRow["LocaleId"] = 0;
            orderRow["StoreName"] = storeEntry.Name;
            orderRow["StoreAddr1"] = storeEntry.Address1;
            orderRow["StoreAddr2"] = storeEntry.Address2;
            // The purchase-order-planner style gives PURCHASE_ORDER; every other style gives
            // TRANSFER.
            orderRow["DocType"] = (int)(style == WorksheetStyle.PurchaseOrderPurchaseOrderPlanner ? ReceiveDocTypes.PURCHASE_ORDER : ReceiveDocTypes.TRANSFER);
            orderRow["ShipTo"] = orderHeader.ShipTo;
            orderRow["AddrTo"] = orderHeader.To;
            orderRow["Number"] = orderHeader.PONumber;
            orderRow["OrderDate"] = orderHeader.DateCreated;
            orderRow["RequiredDate"] = orderHeader.RequiredDate;
            orderRow["Comment"] = orderHeader.Remarks;
            orderRow["ShipViaName"] = orderHeader.ShipVia;
            orderRow["FOBPoint"] = orderHeader.FOBPoint;
            orderRow["Freight"] = orderHeader.Freight;
            orderRow["PayTermName"] = orderHeader.Terms;
            orderRow["Requisitioner"] = orderHeader.Requisitioner;
            _dataset.Tables["Order"].Rows.Add(orderRow);

            // Running sums passed by ref into CreateEntry and written to the order row once all
            // lines are added.
            decimal taxAmount = 0;
            decimal subTotal = 0;

            // Rows marked Deleted are skipped, since reading their field values would throw.
            foreach (var dataRow in entries.AsEnumerable().Where(dr => dr.RowState != DataRowState.Deleted))
            {
                CreateEntry(style, ref taxAmount, ref subTotal, dataRow);
            }

            if (charges != null)
            {
                foreach (var dataRow in charges.AsEnumerable().Where(dr => dr.RowState != DataRowState.Deleted))
                {
                    // Charge lines are always taxed and never carry an order number, whatever the
                    // style.
                    CreateEntry(style, ref taxAmount, ref subTotal, dataRow, isCharge: true);
                }
            }

            // Example: one line at Price 10, Quantity 3 and TaxPercent 5 gives SubTotal 30,
            // TaxAmount 1.5 and TotalAmount 31.5.
            orderRow["TotalAmount"] = subTotal + taxAmount;
            orderRow["SubTotal"] = subTotal;
            orderRow["TaxAmount"] = taxAmount;

            return _dataset;
        }

        /// <summary>
        /// Appends one OrderEntry row for a worksheet line and adds its extended amount to subTotal
        /// and, when taxed, its tax to taxAmt. The source row must have ItemLookupCode,
        /// ItemDescription, Quantity, Price and ItemID columns, and TaxPercent when taxed.
        /// </summary>
        private void CreateEntry(WorksheetStyle style, ref decimal taxAmt, ref decimal subTotal, DataRow line, bool isCharge = false)
        {
            var entryRow = _dataset.Tables["OrderEntry"].NewRow();
            // Every entry hangs off the single order row, which has ID 1.
            entryRow["OrderID"] = 1;
            // Numbers entries 1, 2, 3… in insertion order, with charges continuing after the
            // entries, because the count is read before the row is added.
            entryRow["ID"] = _dataset.Tables["OrderEntry"].Rows.Count + 1;
            entryRow["EntryCode"] = line["ItemLookupCode"];
            entryRow["Description"] = line["ItemDescription"];
            entryRow["Quantity"] = line["Quantity"];
            // Only non-charge lines on a purchase-order-planner worksheet carry an order number;
            // all others store DBNull.
            entryRow["OrderNumber"] = style == WorksheetStyle.PurchaseOrderPurchaseOrderPlanner && !isCharge ? line["OrderNumber"] : DBNull.Value;
            entryRow["Price"] = line["Price"];
            // Transfer lines that are not charges get no tax rate, so they add nothing to the tax
            // sum.
            if (style == WorksheetStyle.PurchaseOrderPurchaseOrderPlanner || isCharge)
            {
                entryRow["TaxRate"] = Convert.ToDecimal(line["TaxPercent"]);
            }
            else
            {
                entryRow["TaxRate"] = DBNull.Value;
            }
            entryRow["Extended"] = Convert.ToDecimal(line["Price"]) * Convert.ToDecimal(line["Quantity"]);
            if (style == WorksheetStyle.PurchaseOrderPurchaseOrderPlanner || isCharge)
            {
                // Tax is summed in decimal from the source row, with the same formula as the
                // TaxAmount expression column.
                taxAmt += Convert.ToDecimal(line["Price"]) * Convert.ToDecimal(line["TaxPercent"]) / 100 *
                          Convert.ToDecimal(line["Quantity"]);
            }
            // Looks up each line's bin location with a separate synchronous item query.
            entryRow["BinLocation"] = _itemqueries.GetBinLocationFromItemId(Convert.ToInt32(line["ItemID"]));
            subTotal += Convert.ToDecimal(entryRow["Extended"]);
            _dataset.Tables["OrderEntry"].Rows.Add(entryRow);
        }

        /// <summary>
        /// Fills the DataSet, binds it to the order report file and shows it in a modal viewer
        /// whose email button is handled by ReportViewerForm_OnReportViewerToolButtonClicked.
        /// </summary>
        public async Task PrintPreviewOrder(WorksheetStyle style, WorksheetStoreModel[] worksheetStores,
            WorksheetHeaderPurchaseOrderModel header, DataTable entries, DataTable charges)
        {
            var previewOrderData = await GetData(style, worksheetStores, header, entries, charges);

            var reportEngine = new ReportEngine();

            var rptFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Reports\Orders\PurchaseOrder.rst");

            // InventoryTransferTransferOrder gives "Transfer Out:"; every other style, including
            // the planner, gives "Purchase Order:".
            var reportTitle = (style == WorksheetStyle.InventoryTransferTransferOrder ? "Transfer Out:" : "Purchase Order:") + " " +
                              header.PONumber;

            reportEngine.PrepareFileReportSlot(rptFile, previewOrderData);
            // The using block disposes the viewer, and with it the handler attached to it, once
            // the dialog closes.
            using (var reportViewerForm = new ReportViewerForm(reportEngine, reportTitle))
            {
                reportViewerForm.OnReportViewerToolButtonClicked += ReportViewerForm_OnReportViewerToolButtonClicked;
                reportViewerForm.ShowDialog();
            }
        }

        /// <summary>
        /// Reacts only to the viewer's "email" button, whose Params must be a Tuple whose second
        /// item is a dictionary; other buttons or shapes return silently.
        /// </summary>
        private void ReportViewerForm_OnReportViewerToolButtonClicked(object sender, ToolButtonEventArgs e)
        {
            var toolButtonParams = e.Params as Tuple<string, object>;
            if (toolButtonParams == null)
            {
                return;
            }

            if (toolButtonParams.Item1 == "email")
            {
                // SMTP settings are checked before any dialog is shown, so a missing setup gives a
                // validation message instead of the send dialog.
                if (!_smtpClientHelper.HasValidSMTPSettingsExists())
                {
                    Dialog.HandleValidation(CentralResource.MSG_VALID_SMPT_SETTINGS);
                    return;
                }

                var values = toolButtonParams.Item2 as Dictionary<string, string>;
                if (values == null)
                    return;

                // The dictionary indexer throws KeyNotFoundException if EXPORTFILE or SUBJECT is
                // absent.
                if (SendEmail(values["EXPORTFILE"], subject: values["SUBJECT"]))
                {
                    MessageBox.Show(AppResource.MSG_EMAIL_SENT, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Emails the rendered order without a preview and returns whether the user confirmed and a
        /// send was made; invalid SMTP settings return false before any data is built.
        /// </summary>
        public async Task<bool> EmailOrder(WorksheetStyle style, WorksheetStoreModel[] worksheetStores, WorksheetHeaderPurchaseOrderModel header,
            DataTable entries, DataTable charges)
        {
            if (!_smtpClientHelper.HasValidSMTPSettingsExists())
            {
                Dialog.HandleValidation(CentralResource.MSG_VALID_SMPT_SETTINGS);
                return false;
            }

            var messageSent = false;

            var previewOrderData = await GetData(style, worksheetStores, header, entries, charges);
            var reportEngine = new ReportEngine();

            var rptFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Reports\Orders\PurchaseOrder.rst");
            // An empty or null export name skips sending and deleting, so the method returns
            // false.
            string exportFileName = reportEngine.GetExportableReportFile(rptFile, previewOrderData);

            string subject = (style == WorksheetStyle.InventoryTransferTransferOrder ? "Transfer Out:" : "Purchase Order:") + " " + header.PONumber;

            if (!string.IsNullOrEmpty(exportFileName))
            {
                // Permissions are added to the exported file before it is handed to the mail
                // helper as an attachment, and the file is deleted after the send.
                SecurityHelper.AddFilePermissions(exportFileName);
                messageSent = SendEmail(exportFileName, subject);
                File.Delete(exportFileName);
            }

            return messageSent;
        }

        /// <summary>
        /// Shows the send dialog, prefilled with the subject and an empty address, and returns
        /// false if the user does not confirm.
        /// </summary>
        private bool SendEmail(string attachmentFileName, string subject = "Emailing")
        {
            using (var dlg = new frmSendEmail(string.Empty, subject))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                // The wait cursor is shown while the helper sends with the address, subject and
                // message typed in the dialog, and true is returned once SendEmail returns.
                using (new WaitCursor())
                {
                    _smtpClientHelper.SendEmail(dlg.EmailAddress, dlg.Subject, dlg.MessageText, attachmentFileName);
                    return true;
                }
            }
        }
    }
}
