/*
 * Handles a customer detail form's account-number change, its shipping-address, purchase-history
 * and alias grids, and the ribbon groups that go with them. A new account number is checked by a
 * validator and then staged on the shared controller. Shipping addresses are soft-deleted by
 * flagging their data rows rather than removing them. Primary-address edits write back to the
 * controller's current customer. The ribbon groups are built by the SetToolBarButton methods and
 * looked up by key later, so those methods must run before the tool-refresh and tab-click code can
 * find "FN_PROP", "FN_REMOVE", "FN_SETPRI", "ShippingAdd" or "CustomerAlias".
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models.Customer;
using MELDADEX.RMSPOP.Forms;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using GlobalRMS = MELDADEX.RMSPOP.Forms.GlobalRMS;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class CustomerDetailFormViewManager : IViewManager<CustomerDetailForm>, ICustomerDetailViewModel
    {
        private void _btnChangeAccNo_Click(object sender, EventArgs e)
        {
            // Only a saved customer can have its account number changed; for a new record the
            // button does nothing.
            if (_context.IsNew)
                return;

            // The user must confirm with Yes before the input dialog opens; No stops here with
            // nothing changed.
            if (MessageBox.Show(_form,
                AppResource.MSG_CHANGE_CUST_ACC_NO_CONFIRM,
                $@"{CentralResource.LBL_CENTRAL_OPR_MANAGER}:{AppResource.LBL_CHANGE_ACC_NUMBER}",
                MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            // The dialog starts with the current number and is given ValidateNewAccNumber as its
            // check, so blank, unchanged or duplicate numbers can be refused inside the dialog.
            using (var form = new frmInputDialog(AppResource.LBL_CHANGE_ACC_NUMBER, AppResource.LBL_NEW_ACC_NUMBER, _txtAccountNum.Text, ValidateNewAccNumber))
            {
                // The form is only updated when the dialog returns OK and also reports that the
                // number really changed.
                if (form.ShowDialog(_form) == DialogResult.OK && form.HasAccountNumberChannged)
                {
                    // The original number has to be saved before the text box is overwritten on
                    // the next lines; reversing the two would store the new number as the
                    // original.
                    _controller.AccountNumberChanged = true;
                    _controller.AccountNumberOriginal = _txtAccountNum.Text;
                    _txtAccountNum.Text = form.InputText;
                    // Flagging change tracking marks the card as having unsaved edits, so the new
                    // number is treated as a pending change.
                    _cardViewManager.changeTracking.HasChanges = true;
                }
            }
        }

        /// <summary>
        /// Returns true only for a non-empty number that differs from the current one and is not
        /// already used by another account.
        /// </summary>
        private bool ValidateNewAccNumber(string accountNumber)
        {
            // check invalid
            if (string.IsNullOrEmpty(accountNumber))
            {
                // A blank entry gets a message, using the account-number label as the field name.
                MessageBox.Show(_form, String.Format(AppResource.MSG_NOT_BLANK, AppResource.CUST_ACC_NUM), CentralResource.LBL_CENTRAL_OPR_MANAGER);
                return false;
            }

            // Comparison ignores case, so "ab12" against a stored "AB12" counts as unchanged and
            // is refused with no message.
            if (accountNumber.Equals(_currentCustomer.AccountNumber, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // The controller's duplicate check is async, but this validator must return a bool, so
            // the check runs on a thread-pool task and the caller waits for its Result.
            var isDuplicateAccount = Task.Run(async () => await _controller.IsDuplicateAccountNumber(accountNumber)).Result;

            if (isDuplicateAccount)
            {
                // Only a duplicate number reaches this warning; an empty number and an unchanged
                // number return false earlier.
                MessageBox.Show(AppResource.VAL_DUPLICATE_ACC_NUM, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            return true;
        }

        #region UltraGrid

        /// <summary>
        /// The grid's own delete and its prompt are cancelled, so rows are never taken out of the
        /// bound table here; DeleteShippingAddresses flags them instead.
        /// </summary>
        private void _grdShippingAdd_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            e.DisplayPromptMsg = false;
            e.Cancel = true;
            DeleteShippingAddresses(e.Rows);
        }

        /// <summary>
        /// Soft-deletes the given rows: each bound data row gets IsDeleted = 1 and its grid row is
        /// hidden, so the row stays in the table with that flag.
        /// </summary>
        private void DeleteShippingAddresses(UltraGridRow[] rows)
        {
            // With YesNo buttons, only an answer of No leaves the rows untouched.
            if (MessageBox.Show(AppResource.VAL_CONFIRMDELETE,
                "MELDADEX Central Manager - Delete Entry", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                return;
            }

            foreach (UltraGridRow row in rows)
            {
                // Rows not backed by a DataRowView are skipped and stay visible.
                var rowView = row.ListObject as DataRowView;

                if (rowView != null)
                {
                    rowView.Row["IsDeleted"] = 1;
                    row.Hidden = true;
                }
            }
            // Runs after the flags are set, so the Edit, Remove and Set Primary buttons turn off
            // once every remaining row is flagged as deleted.
            RefreshToolButtonsOfShipTo();
            _grdShippingAdd.DataBind();
        }

        /// <summary>
        /// Double-clicking a row has the same effect as navigating to it with SubListNavigate:
        /// ShippingAddress_Select runs.
        /// </summary>
        private void _grdShippingAdd_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            ShippingAddress_Select();
        }

        /// <summary>
        /// The visit, sales, savings and voucher fields are disabled so the user cannot edit them.
        /// </summary>
        private void DisableControls()
        {
            _txtLastVisit.Enabled = false;
            _txtTotalVisit.Enabled = false;
            _txtTotalSales.Enabled = false;
            _txtSavings.Enabled = false;
            _txtVouchers.Enabled = false;
        }

        /// <summary>
        /// Only non-blank text is passed to Process.Start as a mailto URI; an empty or
        /// whitespace-only box does nothing.
        /// </summary>
        private void EmailButton_Click(object sender, EditorButtonEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(_txtEmailAdd.Text))
                Process.Start("mailto:" + _txtEmailAdd.Text);
        }

        /// <summary>
        /// Any cell change makes the active row the single primary address. Every other row gets
        /// IsPrimary = 0 and is unselected. With three rows and the second active, the IsPrimary
        /// values become 0, 1, 0.
        /// </summary>
        private void _grdShippingAdd_CellChange(object sender, CellEventArgs e)
        {
            try
            {
                foreach (UltraGridRow row in _grdShippingAdd.Rows)
                {
                    if (!row.IsActiveRow)
                    {
                        row.Cells["IsPrimary"].Value = 0;
                        row.Selected = false;
                    }
                    else
                    {
                        row.Cells["IsPrimary"].Value = 1;
                        // A new address row without a database ID still becomes primary in the
                        // grid, but PrimaryShipToID keeps its previous value.
                        if (row.Cells["ID"].Value != DBNull.Value)
                            _controller.CurrentCustomer.PrimaryShipToID = Convert.ToInt32(row.Cells["ID"].Value);
                        row.Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while rewriting the rows are shown through Dialog.HandleError and are not
                // thrown to the grid.
                Dialog.HandleError(ex.Message);
            }

        }

        /// <summary>
        /// Sets up the shipping-address grid each time a data source is bound. The ribbon buttons
        /// are refreshed first, then the layout is reset, so settings from an earlier binding do
        /// not carry over.
        /// </summary>
        private void _grdShippingAdd_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                RefreshToolButtonsOfShipTo();
                e.Layout.Reset();
                e.Layout.Override.CellAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
                e.Layout.Override.RowAppearance.BorderColor = System.Drawing.Color.White;
                e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

                // Only the first band is configured. Setting MinWidth and MaxWidth equal to Width
                // fixes each column's size. Any column not listed here, IsDeleted included, is
                // hidden.
                foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        // ID is hidden and has zero width, but it is still read from the cells in
                        // the CellChange handler.
                        case "ID":
                            column.Width = 0;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.Hidden = true;
                            break;
                        // The text columns use NoEdit with a grey background, so address details
                        // cannot be typed into this grid.
                        case "Name":
                            column.Header.Caption = AppResource.FRM_SELECT_NAME;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 160;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.Header.VisiblePosition = 0;
                            break;
                        case "FullAddress":
                            column.Header.Caption = AppResource.COL_ADDR;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 250;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.Header.VisiblePosition = 1;
                            break;
                        case "PhoneNumber":
                            column.Header.Caption = AppResource.SALESREP_COLUMN_TELEPHONE;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 100;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.Header.VisiblePosition = 2;
                            break;
                        case "FaxNumber":
                            column.Header.Caption = AppResource.CUST_FAXNUMBER;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 90;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.Header.VisiblePosition = 3;
                            break;
                        // IsPrimary is the only column without NoEdit. It is shown as a check box,
                        // and editing it fires the CellChange handler that resets the other rows.
                        case "IsPrimary":
                            column.Header.Caption = AppResource.ITEMPRICE_LBL_PRIMARY + "?";
                            column.Style = ColumnStyle.CheckBox;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 50;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.Header.VisiblePosition = 4;
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }


            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }

        }

        /// <summary>
        /// Enables Edit, Remove and Set Primary only when at least one row is not soft-deleted. The
        /// tools are looked up by the keys that SetToolBarButton_ShippingAdd registers.
        /// </summary>
        private void RefreshToolButtonsOfShipTo()
        {
            var editBut = _cardViewManager.ToolBar.Tools["FN_PROP"].SharedProps;
            var delBut = _cardViewManager.ToolBar.Tools["FN_REMOVE"].SharedProps;
            var pricesBut = _cardViewManager.ToolBar.Tools["FN_SETPRI"].SharedProps;

            // A row counts as live when IsDeleted is DBNull or converts to 0. Rows added before
            // the flag was ever set therefore count as live.
            var hasRow = (from UltraGridRow rw in _grdShippingAdd.Rows where rw.Cells["IsDeleted"].Value == DBNull.Value || Convert.ToInt32(rw.Cells["IsDeleted"].Value) == 0 select rw).Count() > 0;
            editBut.Enabled = delBut.Enabled = hasRow;
            pricesBut.Enabled = hasRow;
        }

        #endregion

        /// <summary>
        /// An async void handler that runs on every click on the tab control. It loads purchase
        /// history when that tab is selected and shows each ribbon group only while its own tab is
        /// selected.
        /// </summary>
        private async void tabCustomer_Click(object sender, EventArgs e)
        {
            try
            {
                if (_tabCustomer.Tabs[1].Selected)
                {
                    // A customer with ID 0 has not been saved yet, so -1 is passed to load the
                    // purchase history in its place.
                    if (_controller.CurrentCustomer.ID != 0)
                        await FillPurchaseHistory(_controller.CurrentCustomer.ID);
                    else
                        await FillPurchaseHistory(-1);
                }

                // The tab indexes are positional: 2 goes with the shipping-address ribbon group
                // and 5 with the alias group. Reordering the tabs would change which group
                // appears.
                if (_tabCustomer.Tabs[2].Selected)
                    _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["ShippingAdd"].Visible = true;
                else
                    _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["ShippingAdd"].Visible = false;

                if (_tabCustomer.Tabs[5].Selected)
                    _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["CustomerAlias"].Visible = true;
                else
                    _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["CustomerAlias"].Visible = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the alias ribbon group and inserts it at position 1 of the HOME tab.
        /// SetToolBarButton_ShippingAdd also inserts at position 1, so whichever of the two runs
        /// later ends up in front of the other.
        /// </summary>
        private void SetToolBarButton_CustomerAlias()
        {
            RibbonGroup customerAliasGroup = new RibbonGroup("CustomerAlias", AppResource.LBL_CUSTOMER_ALIASES);
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.Insert(1, customerAliasGroup);

            // The keys "FN_NEW1" and "FN_REMOVE1" differ from the shipping group's "FN_NEW" and
            // "FN_REMOVE", so all of these tools can share the one toolbar Tools collection.
            ButtonTool newCustomerAlias = new ButtonTool("FN_NEW1");
            newCustomerAlias.SharedProps.Caption = AppResource.LBL_NEW;
            newCustomerAlias.SharedProps.AppearancesSmall.Appearance.Image = Resources.Add_new_record_1_48;
            newCustomerAlias.SharedProps.AppearancesLarge.Appearance.Image = Resources.Add_new_record_1_48;

            ButtonTool removeCustomerAlias = new ButtonTool("FN_REMOVE1");
            removeCustomerAlias.SharedProps.Caption = AppResource.TXT_ACTION_REMOVE;
            removeCustomerAlias.SharedProps.AppearancesLarge.Appearance.Image = Resources.delete__record_6_48;
            removeCustomerAlias.SharedProps.AppearancesSmall.Appearance.Image = Resources.delete__record_6_48;

            // Tools must be in the toolbar's collection before the group can add them by key on
            // the next line.
            _cardViewManager.ToolBar.Tools.AddRange(new ToolBase[] { newCustomerAlias, removeCustomerAlias });
            customerAliasGroup.Tools.AddToolRange(new string[] { "FN_NEW1", "FN_REMOVE1" });
            customerAliasGroup.PreferredToolSize = RibbonToolSize.Large;

            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["CustomerAlias"].Tools["FN_NEW1"].InstanceProps.IsFirstInGroup = true;

            // Remove starts out disabled.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["CustomerAlias"].Tools["FN_REMOVE1"].SharedProps.Enabled = false;
        }


        /// <summary>
        /// Creates the ribbon tools that RefreshToolButtonsOfShipTo and the tab-click handler later
        /// look up by key. This method must therefore run before either of them.
        /// </summary>
        private void SetToolBarButton_ShippingAdd()
        {
            // SHIPPING ADDRESS
            RibbonGroup shippingAddGroup = new RibbonGroup("ShippingAdd", AppResource.CUST_TAB_SHIPPINGADD);
            // The group goes in at position 1 of the HOME tab, beside the alias group, which is
            // inserted at the same index.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.Insert(1, shippingAddGroup);

            ButtonTool newBut = new ButtonTool("FN_NEW");
            newBut.SharedProps.Caption = AppResource.LBL_NEW;
            newBut.SharedProps.AppearancesLarge.Appearance.Image = Resources.Add_new_record_1_24;
            newBut.SharedProps.AppearancesSmall.Appearance.Image = Resources.Add_new_record_1_48;

            ButtonTool removeBut = new ButtonTool("FN_REMOVE");
            removeBut.SharedProps.Caption = AppResource.TXT_ACTION_REMOVE;
            removeBut.SharedProps.AppearancesLarge.Appearance.Image = Resources.delete__record_6_24;
            removeBut.SharedProps.AppearancesSmall.Appearance.Image = Resources.delete__record_6_48;

            ButtonTool propBut = new ButtonTool("FN_PROP");
            propBut.SharedProps.Caption = AppResource.CMD_PROPERTY;
            propBut.SharedProps.AppearancesLarge.Appearance.Image = Resources.Edit_record_6_24;
            propBut.SharedProps.AppearancesSmall.Appearance.Image = Resources.Edit_record_6_48;

            ButtonTool setPriBut = new ButtonTool("FN_SETPRI");
            setPriBut.SharedProps.Caption = AppResource.LBL_SETPRIMARY;
            setPriBut.SharedProps.AppearancesLarge.Appearance.Image = Resources.export_to_Excel_1_24;
            setPriBut.SharedProps.AppearancesSmall.Appearance.Image = Resources.Export_To_PDF_1_24;

            // All four tools are added to the toolbar first; shippingAddGroup.Tools.AddToolRange
            // then refers to them by key.
            _cardViewManager.ToolBar.Tools.AddRange(new ToolBase[] { newBut, removeBut, propBut, setPriBut });

            shippingAddGroup.Tools.AddToolRange(new string[] { "FN_NEW", "FN_REMOVE", "FN_PROP", "FN_SETPRI" });

            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["ShippingAdd"].Tools["FN_NEW"].InstanceProps.IsFirstInGroup = true;

            // Remove starts out disabled until RefreshToolButtonsOfShipTo finds a live row.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["ShippingAdd"].Tools["FN_REMOVE"].SharedProps.Enabled = false;
        }

        /// <summary>
        /// Sets up the read-only purchase history grid. The layout is reset first, and clicking a
        /// header sorts by that single column.
        /// </summary>
        private void _grdPurchaseHis_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                e.Layout.Reset();
                e.Layout.Override.HeaderClickAction = HeaderClickAction.SortSingle; //Sortable column
                e.Layout.Override.RowAppearance.BackColor = System.Drawing.Color.White;
                e.Layout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
                e.Layout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
                e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

                // Every shown column has a fixed width and uses NoEdit. Any column not named here
                // is hidden.
                foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "Time":
                            column.Header.Caption = AppResource.CUST_CAPTION_DATE;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 70;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            break;

                        case "TransactionNumber":
                            column.Header.Caption = AppResource.ITEMMOVE_LBL_TRANS + " # ";
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 80;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            break;

                        case "ReferenceNumber":
                            column.Header.Caption = AppResource.COL_REF + " # ";
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 80;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            break;

                        case "ItemLookupCode":
                            column.Header.Caption = AppResource.ITEM_COLCAP_ITEMLC;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 125;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            break;

                        case "ItemDescription":
                            column.Header.Caption = AppResource.LBL_GENERAL_DESCRIPTION;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 125;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            break;

                        case "ItemPrice":
                            column.Header.Caption = AppResource.COL_CAP_PRICE;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 80;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            // "C" formats the price as currency in the current culture. The price,
                            // quantity and store columns are right-aligned.
                            column.Format = "C";
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            break;

                        case "ItemQuantity":
                            column.Header.Caption = AppResource.LBL_QUANTITY;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 80;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            break;

                        case "StoreID":
                            column.Header.Caption = AppResource.STORE_ID;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = 80;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Layout errors here are shown through GlobalRMS.HandleError.
                GlobalRMS.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Shows only the AccountAlias column, at a fixed width of 650. Unlike the other two grids,
        /// this layout is not reset before the column settings are applied.
        /// </summary>
        private void GrdCustomerAliase_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                e.Layout.Override.RowAppearance.BackColor = System.Drawing.Color.White;
                e.Layout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
                e.Layout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
                e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

                foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
                {
                    if (column.Key == "AccountAlias")
                    {
                        column.Header.Caption = AppResource.FRM_CONF_OPT_BARC_1;
                        column.CellActivation = Activation.NoEdit;
                        column.Width = 650;
                        column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        // This later assignment replaces the NoEdit set a few lines above, so
                        // alias cells can be edited.
                        column.CellActivation = Activation.AllowEdit;
                    }
                    else
                    {
                        column.Hidden = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An empty data member binds the grid directly to the alias collection itself.
        /// </summary>
        private void FillAliases()
        {
            _grdCustomerAliase.SetDataBinding(CustomerAliasCollection, "");
        }

        private void FillShippingAdressList()
        {
            // The grid is bound to the first table of the shipping-address data set. This binding
            // triggers the layout handler above, which refreshes the ribbon buttons.
            _grdShippingAdd.SetDataBinding(_frmShippingAddress.dsShippingAddress.Tables[0], "");
            _cardViewManager.ToolBar.Tools["DELETE"].SharedPropsInternal.Visible = true; //show delete button
        }

        /// <summary>
        /// Moves the shipping-address grid's active row to the first, previous, next or last row
        /// and then runs ShippingAddress_Select for it. The method returns 0 on every path, even
        /// when an exception is caught.
        /// </summary>
        public int SubListNavigate(int action)
        {
            int ret = 0;

            try
            {
                // With no rows, nothing moves and 0 is returned right away.
                if (_grdShippingAdd.Rows.Count == 0)
                    return ret;

                // The action code is compared with SubListAction values cast to int. An unknown
                // code moves nothing, but the current active row is still selected below.
                switch (action)
                {
                    case (int)SubListAction.First:
                        _grdShippingAdd.PerformAction(UltraGridAction.FirstRowInBand);
                        break;
                    case (int)SubListAction.Previous:
                        _grdShippingAdd.PerformAction(UltraGridAction.PrevRow);
                        break;
                    case (int)SubListAction.Next:
                        _grdShippingAdd.PerformAction(UltraGridAction.NextRow);
                        break;
                    case (int)SubListAction.Last:
                        _grdShippingAdd.PerformAction(UltraGridAction.LastRowInBand);
                        break;
                }

                // ShippingAddress_Select is skipped when no row is active.
                if (_grdShippingAdd.ActiveRow != null)
                    ShippingAddress_Select();
            }
            catch { }
            return ret;
        }

    }
}
