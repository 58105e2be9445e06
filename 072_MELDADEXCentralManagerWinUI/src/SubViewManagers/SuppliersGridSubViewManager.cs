/*
 * Configures the supplier list grid. Initialize keeps the form and controller, adds Discount and
 * Item buttons in a new ribbon group on the "HOME" tab, and subscribes to the toolbar's ToolClick.
 * The click handler routes by tool key either to the discount dialog or to a nested supplier-items
 * GridForm, each driven by the currently selected row. Add and edit open SupplierDetailForm with a
 * context the controller builds for an id. Copy only shows a message and delete throws.
 * GetGridLayout returns a fixed twelve-column layout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Models.Interface;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.IoC;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    public sealed class SuppliersGridSubViewManager : IGridSubViewManger
    {

        private Form _parentForm;
        private IGridController _controller;
        /// <summary>
        /// Resolved again from ServiceFactory on every OpenDiscount call, and used only to load the
        /// selected supplier's stores.
        /// </summary>
        private SuppliersGridController _nevigator;
        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
            var subForm = (GridForm)parentForm;
            // Requires the parent to be a GridForm whose ToolBar is an UltraToolbarsManager;
            // otherwise the cast throws.
            var tbMgr = (UltraToolbarsManager)subForm.ToolBar;

            // The keys "DISCOUNT" and "ITEMLIST" must match the cases in OnToolBarToolClick.
            ButtonTool discBtn = new ButtonTool("DISCOUNT");
            discBtn.SharedProps.Caption = AppResource.MERCH_DISCOUNTS;
            discBtn.SharedProps.AppearancesLarge.Appearance.Image = Resources.Discounts_2_48;
            discBtn.SharedProps.AppearancesSmall.Appearance.Image = Resources.Discounts_2_24;
            // Each tool is registered in the manager's Tools collection before the ribbon group
            // refers to it by key.
            tbMgr.Tools.Add(discBtn);

            ButtonTool itemBtn = new ButtonTool("ITEMLIST");
            itemBtn.SharedProps.AppearancesSmall.Appearance.Image = Resources.item_1_24;
            itemBtn.SharedProps.AppearancesLarge.Appearance.Image = Resources.item_1_48;
            itemBtn.SharedProps.Caption = AppResource.MERCH_ITEM;
            tbMgr.Tools.Add(itemBtn);

            RibbonGroup supfuncGrp = new RibbonGroup("SUPP_FUNC");

            // Requires a tab keyed "HOME" with at least two groups; inserting at index 2 makes the
            // new group the third one.
            tbMgr.Ribbon.Tabs["HOME"].Groups.Insert(2, supfuncGrp);
            supfuncGrp.Tools.AddTool(discBtn.Key);
            supfuncGrp.Tools.AddTool(itemBtn.Key);
            supfuncGrp.Caption = AppResource.TOOL_DISOCUNT_AND_ITEMS;
            supfuncGrp.PreferredToolSize = RibbonToolSize.Large;

            // Every toolbar click reaches the handler, which ignores keys other than the two added
            // here.
            tbMgr.ToolClick += OnToolBarToolClick;

        }

        Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // There is no default case here, so unlisted columns keep whatever visibility they
            // already had.
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "CurrencyID":
                    case "ID":
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                    case "SupplierName":
                        column.Header.Caption = AppResource.FRM_SELECT_NAME;
                        break;
                    case "Company":
                        column.Header.Caption = AppResource.COL_COMPANY;
                        break;
                    case "ContactName":
                        column.Header.Caption = AppResource.SUPPLIER_COLUMN_CONTACTNAME;
                        break;
                    case "Code":
                        column.Header.Caption = AppResource.COL_CAP_CODE;
                        break;
                    case "Address":
                        column.Header.Caption = AppResource.COL_ADDR;
                        break;
                    case "City":
                        column.Header.Caption = AppResource.COL_CITY;
                        break;
                    case "State":
                        column.Header.Caption = AppResource.COL_STATE;
                        break;
                    case "Zip":
                        column.Header.Caption = AppResource.COL_ZIP;
                        break;
                    case "Country":
                        column.Header.Caption = AppResource.COL_COUNTRY;
                        break;
                    case "EmailAddress":
                        column.Header.Caption = AppResource.COL_EMAIL;
                        break;
                    case "FaxNumber":
                        column.Header.Caption = AppResource.CUST_FAXNUMBER;
                        break;
                    case "PhoneNumber":
                        column.Header.Caption = AppResource.COL_PHONE;
                        break;
                    case "AccountNumber":
                        column.Header.Caption = AppResource.COL_ACCOUNT_NUMBER;
                        break;
                    case "Terms":
                        column.Header.Caption = AppResource.INVOICE_LBL_TERMS;
                        break;
                    case "WebPageAddress":
                        column.Header.Caption = CentralResource.LBL_WEBPAGE_ADDRESS;
                        break;
                    //hiddent fiedl list
                    case "SyncGuid":
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        column.Hidden = true;
                        break;
                }
            }

            // Completes synchronously, so a finished task is returned.
            return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            // A new single-band layout is built on each call, with twelve columns added in this
            // order.
            var layout = new rrListLayout();
            var band = layout.AddBand();
            band.AddColumn(new rrGridColumn("Code", 0, 100, true, true));
            band.AddColumn(new rrGridColumn("Name", 1, 200, true, true));
            band.AddColumn(new rrGridColumn("Contact", 2, 200, true, true));
            band.AddColumn(new rrGridColumn("Address1", 3, 150, false, true));
            band.AddColumn(new rrGridColumn("Address2", 4, 150, false, true));
            band.AddColumn(new rrGridColumn("City", 5, 100, false, true));
            band.AddColumn(new rrGridColumn("State", 6, 80, false, true));
            band.AddColumn(new rrGridColumn("Zip", 7, 80, false, true));
            band.AddColumn(new rrGridColumn("Country", 8, 100, false, true));
            band.AddColumn(new rrGridColumn("PhoneNumber", 9, 120, true, true));
            band.AddColumn(new rrGridColumn("EMail", 10, 150, true, true));
            band.AddColumn(new rrGridColumn("LastUpdated", 11, 70, false, false));
            return layout;
        }
        public void DeleteRecord(IDictionary<string, object> rowData) { throw new NotSupportedException(); }
        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {
            // The row must hold a boxed int under "ID", or the cast throws.
            OpenAddOrEditSupplierForm((int)rowData["ID"]);
        }
        void IGridSubViewManger.CopyRecord(IDictionary<string, object> rowData)
        {
            _ = MessageBox.Show("Copying Supplier hasn't been implemented yet");
        }
        void IGridSubViewManger.AddRecord()
        {
            // Passes 0 where EditRecord passes the row's ID.
            OpenAddOrEditSupplierForm(0);
        }

        private void OpenAddOrEditSupplierForm(int id)
        {
            var newForm = new SupplierDetailForm(_controller.GenerateDataContextForRowWithId(id));

            newForm.Owner = _parentForm;
            newForm.ShowDialog();
        }
        /// <summary>
        /// Async void event handler that awaits the matching opener; unknown keys fall to default
        /// and do nothing.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {

                case "DISCOUNT":
                    await OpenDiscount();
                    break;

                case "ITEMLIST":

                    await OpenSupplierItem();
                    break;
                default:
                    break;
            }

        }

        private async Task OpenDiscount()     //Discount Open
        {
            // With no row selected, the button does nothing.
            var sel = ((GridForm)_parentForm).GetSelectedRow;

            if (sel == null)
            {
                return;
            }

            // Only ID, Code and SupplierName are copied from the row into the new model.
            SupplierModel suppmodel = new SupplierModel();
            suppmodel.ID = (int)sel["ID"];
            suppmodel.Code = (string)sel["Code"];
            suppmodel.SupplierName = (string)sel["SupplierName"];

            _nevigator = ServiceFactory.Default.Resolve<SuppliersGridController>();

            // Loading by the row's SyncGuid is awaited before getStoresAsync is read, so the store
            // list is filled before it is assigned.
            await _nevigator.setStoresAsync((Guid)sel["SyncGuid"]);
            ((IEntityStoreGroupAssociatedStores)suppmodel).Stores = _nevigator.getStoresAsync;

            // The grid data is refreshed before the discount dialog opens, not after it closes.
            await _controller.RefreshDataAsync();
            var cm = new frmSupplierDiscount(new SupplierDiscountDetailContext { ID = suppmodel.ID, _suppModel = suppmodel });

            cm.Owner = _parentForm;
            cm.ShowDialog();

        }

        private async Task OpenSupplierItem()  //Item Open
        {
            var sel = ((GridForm)_parentForm).GetSelectedRow;

            if (sel == null)
            {
                return;
            }

            var id = (int)sel["ID"];
            var frmitem = new frmSupplierItem();
            // The selected supplier's id is passed as a string to a new GridForm of kind
            // SupplierItems.
            var grdSuppItem = new GridForm(DataSourceKind.SupplierItems, Convert.ToString(id));
            // The owner is the frmSupplierItem instance, which this method creates but does not
            // show.
            grdSuppItem.Owner = frmitem;
            grdSuppItem.Icon = Properties.Resources.SupplierIcon;

            // ShowDialog is called only if the form has not already been disposed.
            if (!grdSuppItem.IsDisposed)
            {
                grdSuppItem.ShowDialog();
            }
        }

    }
}
