/*
 * Configures a purchase-order history grid: it renames and hides list columns, adds a hidden Views
 * ribbon group with history, email and print tools, and opens a modal detail form when a row is
 * edited. Initialize must run first because it stores the controller and parent form that the
 * toolbar setup and the edit path both read, and it builds the toolbar at once. Further toolbar
 * changes wait for the form's Shown event, where tools already owned by the grid form are looked
 * up by key. Editing flows from the row's AutoID through the controller, which builds the data
 * context handed to PurchaseOrderDetailForm.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.ViewModels;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public class PurchaseOrderHistoryGridSubViewManager : IGridSubViewManger
    {
        /// <summary>
        /// Set by Initialize. It supplies the title used in the print caption and, cast to
        /// IParentGridManipulator, builds the detail form's data context.
        /// </summary>
        private IGridController controller;
        /// <summary>
        /// Owner of the detail dialogs; it must be a GridForm, since UpdateToolbar casts it.
        /// </summary>
        private Form parentForm;

        public void Initialize(Form parentForm, IGridController controller)
        {
            this.controller = controller;
            this.parentForm = parentForm;

            // Runs inside Initialize after both fields are assigned; the print caption reads
            // controller.Title, so the order matters.
            UpdateToolbar(parentForm);
        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Only the top band is touched; columns whose keys are not listed keep their default
            // caption and visibility.
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    // AutoID is hidden from view but stays in the row data, because EditRecord
                    // reads it to open the order.
                    case "AutoID":
                    case "DateCreated":

                        column.Hidden = true;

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

                    case "DocOption":
                        column.Header.Caption = AppResource.COL_MATRIX_LAYOUT;
                        break;

                    case "SupplierCode":
                        column.Header.Caption = AppResource.COL_SUPPLIER_CODE;
                        break;

                    case "SupplierName":
                        column.Header.Caption = AppResource.COL_SUPPLIER_NAME;
                        break;

                    case "SupplierDocNo":
                        column.Header.Caption = AppResource.LBL_ORDER_NO;
                        break;

                    case "AddrTo":
                        column.Header.Caption = AppResource.COL_CAP_TRANSFER_FROM;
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

                    case "PurchaserCode":
                        column.Header.Caption = AppResource.MERCH_PURCHASERS;
                        break;

                    case "StoreID":
                        column.Header.Caption = AppResource.MNU_STORE;
                        break;

                  }
            }
            // All the work is synchronous, so an already completed task is returned.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            return null;
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // The AutoID value is unboxed, so it must be stored as a boxed Int32; another numeric
            // type such as long fails the cast.
            OpenAddOrEditPurchaeOrderForm((Int32)rowData["AutoID"]);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Transfer Ins hasn't been implemented yet");
        }

        public void AddRecord()
        {
        }
        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            throw new NotImplementedException();
        }

        private void UpdateToolbar(Form parentForm)
        {
            // Both casts require the parent to be a GridForm whose ToolBar is an
            // UltraToolbarsManager; otherwise an InvalidCastException is thrown during Initialize.
            GridForm form = (GridForm)parentForm;
            UltraToolbarsManager toolbar = (UltraToolbarsManager)form.ToolBar;

            var tabHome = new RibbonGroup("VIEWS");
            tabHome.Caption = "Views";
            var p = toolbar.Ribbon.Tabs["HOME"].Groups;
            // Inserted at position 1 of the HOME tab's groups, after the first existing group, and
            // then hidden.
            p.Insert(1, tabHome);

            tabHome.Visible = false;

            // The variable btnEmail holds the popup keyed popupHistory, while btnEmailHistory
            // holds the tool keyed btnEmail; the group and the Shown handler refer to them by key,
            // not by variable name.
            var btnEmail = new PopupMenuTool("popupHistory");
            var btnReceipts = new ButtonTool("btnReceipts");
            var btnEmailHistory = new ButtonTool("btnEmail");
            var btnPrint = new ButtonTool("btnPrint");
            toolbar.Tools.AddRange(new ToolBase[] { btnEmail, btnReceipts, btnEmailHistory, btnPrint });
            btnReceipts.SharedProps.Caption = AppResource.LBL_RECEIPTS;
            btnEmail.SharedProps.Caption = AppResource.LBL_HISTORY;
            btnEmail.SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.History_2_48;
            // The popup refers to the receipts button by key, so btnReceipts must already be in
            // toolbar.Tools, which the AddRange above ensures.
            btnEmail.Tools.AddTool("btnReceipts");
            btnEmail.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            btnEmailHistory.SharedProps.Caption = AppResource.COL_EMAIL;
            btnEmailHistory.SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.Email_Statement_1_48;

            // Removes the history label text from the title. For example, if Title were "Orders
            // History" and LBL_HISTORY were "History", the caption would be ATN_Print + " Orders
            // ", with the leftover spaces kept.
            btnPrint.SharedProps.Caption = AppResource.ATN_Print + " " + controller.Title.Replace(AppResource.LBL_HISTORY, String.Empty);
            btnPrint.SharedProps.AppearancesLarge.Appearance.Image = Properties.Resources.Print_Statement_4_48;

            // Tools are added to the group by key, so these keys must match the keys registered in
            // toolbar.Tools above.
            tabHome.Tools.AddToolRange(new string[] {
               "popupHistory",
                "btnEmail",
                "btnPrint"
            });

            
            // Deferred to Shown, so the RecAdd, RecCopy, RecDel, RecEdit and cmbStoreList tools
            // must exist on the toolbar by then; the edit tool is kept but relabelled.
            parentForm.Shown += (s, e) =>
            {
                toolbar.Tools["RecAdd"].SharedProps.Visible = false;
                toolbar.Tools["RecCopy"].SharedProps.Visible = false;
                toolbar.Tools["RecDel"].SharedProps.Visible = false;
                toolbar.Tools["RecEdit"].SharedProps.Caption = AppResource.LBL_PROP;

                toolbar.Ribbon.Tabs["HOME"].Groups["VIEWS"].Tools["btnEmail"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
                toolbar.Ribbon.Tabs["HOME"].Groups["VIEWS"].Tools["btnPrint"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
                toolbar.Ribbon.Tabs["HOME"].Groups["VIEWS"].Tools["btnPrint"].InstanceProps.IsFirstInGroup = true;

                // Sets the print caption again through the group's tool instance, using the same
                // title-derived text as at Initialize.
                toolbar.Ribbon.Tabs["HOME"].Groups["VIEWS"].Tools["btnPrint"].SharedProps.Caption = AppResource.ATN_Print + " " + controller.Title.Replace(AppResource.LBL_HISTORY, String.Empty);
                toolbar.Tools["cmbStoreList"].SharedProps.Visible = true;
            };
        }

        private void OpenAddOrEditPurchaeOrderForm(Int32 id)
        {
            // The controller must also implement IParentGridManipulator; otherwise the cast
            // throws.
            var order = ((IParentGridManipulator)controller).GenerateDataContextForRowWithId(id, false);
            var form = new PurchaseOrderDetailForm(order);
            form.Owner = parentForm;

            // ShowDialog blocks until the detail form closes; with Owner set, the dialog stays
            // above the parent.
            form.ShowDialog();
        }
    }
}
