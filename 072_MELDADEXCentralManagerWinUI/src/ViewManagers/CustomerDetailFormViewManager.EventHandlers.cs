/*
 * Handles the customer detail form's events: the form being shown, toolbar tool clicks, picture
 * editor buttons and date check-state changes, passing each to `_controller` or to the
 * shipping-address and alias dialogs. The shipping grid works from the DataSet held by
 * `_frmShippingAddress`, which is rebuilt from ShippingAddressCollection after each controller
 * initialization and before FillAliases and FillShippingAdressList run. Before every save,
 * PopulateCustomerAliasAndShippingAddress copies the alias and shipping grids back into the
 * controller's CurrentCustomer and stamps new rows with sync GUIDs. New aliases are checked
 * against the database and against the current customer's own aliases before they are added, and
 * edits are flagged through `_cardViewManager.changeTracking`.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Customer;
using MELDADEX.RMSPOP.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GlobalRMS = MELDADEX.RMSPOP.Forms.GlobalRMS;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class CustomerDetailFormViewManager : IViewManager<CustomerDetailForm>,
        ICustomerDetailViewModel

    {
        #region Event Handlers

        /// <summary>
        /// Handles the form's Shown event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private async void OnFormShownAsync(object sender, EventArgs e)
        {
            // Initialization has to finish first, because CurrentCustomer,
            // ShippingAddressCollection and the grids filled below all come from the record that
            // the controller loads for `_context`.
            await _controller.InitializeAsync(this, _context);

            // The editor is made editable first; the existing-customer branch sets it back to
            // read-only, so an account number can be typed only for a new customer.
            _txtAccountNum.ReadOnly = false;
            // An ID of 0 means a new, unsaved customer; the two branches differ only in the
            // account-number editor and the form caption.
            if (_controller.CurrentCustomer.ID == 0)
            {
                // The DataSet is rebuilt before FillShippingAdressList so the grid shows the
                // freshly loaded addresses rather than those of an earlier record.
                _frmShippingAddress.dsShippingAddress = ShippingAddressCollection.ToList().ToDataSet();
                FillAliases();
                FillShippingAdressList();
                _txtAccountNum.Enabled = true;
                _form.Text = AppResource.LBL_CUSTOMER + ": " + AppResource.TXT_NEW;
            }
            else
            {
                _frmShippingAddress.dsShippingAddress = ShippingAddressCollection.ToList().ToDataSet();
                FillAliases();
                FillShippingAdressList();
                _txtAccountNum.ReadOnly = true;
                // With FullName "A B" and AccountNumber "100", the caption is the customer label
                // followed by ": A B - 100".
                _form.Text = string.Format(AppResource.LBL_CUSTOMER + ": {0} - {1}", _controller.CurrentCustomer.FullName, _controller.CurrentCustomer.AccountNumber);
            }
        }

        /// <summary>
        /// Handles the tool bar tool click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ToolClickEventArgs instance containing the event data.</param>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            // Only FN_NEW uses index, to point at the last row of the shipping table.
            int index = 0;

            // Keys are compared as exact, case-sensitive strings; a key with no matching case does
            // nothing.
            switch (e.Tool.Key)
            {
                // SAVE1 saves and then closes the form; if the save fails the form stays open so
                // the data can be corrected.
                case "SAVE1":
                    {
                        // Grid contents are copied into CurrentCustomer first, because the save
                        // works from the customer model and not from the grids.
                        await PopulateCustomerAliasAndShippingAddress();
                        var error = await _controller.TrySaveOrGetErrorMessageAsync();
                        // A non-null string is the error to display; null means the save
                        // succeeded.
                        if (error is not null)
                        {
                            // The save buttons are refreshed after a failed save; the second
                            // argument is null here and in SAVE3 but true in SAVE2.
                            _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                            MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        _form.Close();
                        return;
                    }

                // SAVE2 saves and then loads a blank new customer into the same form.
                case "SAVE2":
                    {
                        await PopulateCustomerAliasAndShippingAddress();
                        var error = await _controller.TrySaveOrGetErrorMessageAsync();
                        if (error is not null)
                        {
                            _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                            MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Clearing the change cache stops the data just saved from counting as
                        // unsaved changes once the form is reloaded.
                        _cardViewManager.changeTracking.ResetCache();

                        // A context ID of 0 makes InitializeAsync load a blank customer, which the
                        // ID == 0 checks in this class treat as new.
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                        // This is the same reload sequence as in OnFormShownAsync, but the caption
                        // and the account-number editor are not updated.
                        _frmShippingAddress.dsShippingAddress = ShippingAddressCollection.ToList().ToDataSet();
                        FillAliases();
                        FillShippingAdressList();
                        return;
                    }

                // SAVE3 saves and then re-initializes the same record, keeping the form open.
                case "SAVE3":
                    {
                        await PopulateCustomerAliasAndShippingAddress();
                        var error = await _controller.TrySaveOrGetErrorMessageAsync();
                        if (error is not null)
                        {
                            _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                            MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        _cardViewManager.changeTracking.ResetCache();
                        // Unlike SAVE2, this path does not rebuild the shipping DataSet or the
                        // alias grid; only the controller is re-initialized with the unchanged
                        // context.
                        await _controller.InitializeAsync(this, _context);
                        return;
                    }

                // Refresh and the four navigation tools pass straight to the controller; no grid
                // rebuild happens here, unlike in the save paths.
                case "Refresh":
                    {
                        await _controller.RefreshDataAsync();
                        break;
                    }

                case "PREV":
                    {
                        await _controller.PrevAsync();
                        break;
                    }

                case "NEXT":
                    {
                        await _controller.NextAsync();
                        break;
                    }

                case "FIRST":
                    {
                        await _controller.FirstAsync();
                        break;
                    }

                case "LAST":
                    {
                        await _controller.LastAsync();
                        break;
                    }

                // FN_NEW1 adds an alias through the alias dialog, while FN_NEW below adds a
                // shipping address.
                case "FN_NEW1":
                    {
                        InitAndShowAliasForm();
                        break;
                    }

                case "FN_NEW":
                    {
                        // GridRowIndex is set to the ID of the last shipping row, or to 1 when the
                        // table is empty. If the last row's ID is DBNull, the previous
                        // GridRowIndex is kept. Example: three rows whose last ID is 42 give
                        // GridRowIndex 42.
                        if (_frmShippingAddress.dsShippingAddress.Tables[0].Rows.Count != 0)
                        {
                            index = _frmShippingAddress.dsShippingAddress.Tables[0].Rows.Count - 1;
                            var retVal = _frmShippingAddress.dsShippingAddress.Tables[0].Rows[index]["ID"];
                            if (retVal != DBNull.Value)
                            {
                                _frmShippingAddress.GridRowIndex = Convert.ToInt32(retVal);
                            }
                        }
                        else
                        {
                            _frmShippingAddress.GridRowIndex = 1;
                        }

                        // When there is no shipping address yet, the user can copy the billing
                        // details from the form's own editors instead of opening the shipping
                        // dialog.
                        if (_frmShippingAddress.dsShippingAddress.Tables[0].Rows.Count == 0)
                        {
                            if (MessageBox.Show(AppResource.CUST_SHIPPING_EXISTINGBILL_MSG,
                                CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                DataRow dr = _frmShippingAddress.dsShippingAddress.Tables[0].NewRow();
                                // Name and FullAddress join their parts with single spaces, so an
                                // empty editor leaves an extra space; an empty title, first "A"
                                // and last "B" give " A B".
                                dr["Name"] = Convert.ToString(_txtTitle.Value) + " " + Convert.ToString(_txtFirstName.Value) + " " + Convert.ToString(_txtLastName.Value);
                                dr["FullAddress"] = Convert.ToString(_txtAddress1.Value) + " " + Convert.ToString(_txtAddress2.Value) + " " + Convert.ToString(_txtCity.Value) + " " + Convert.ToString(_txtState.Value) + " " + Convert.ToString(_txtZipCode.Value) + " " + Convert.ToString(_txtCountry.Value);
                                dr["Address"] = Convert.ToString(_txtAddress1.Value);
                                dr["Address2"] = Convert.ToString(_txtAddress2.Value);
                                dr["City"] = Convert.ToString(_txtCity.Value);
                                dr["State"] = Convert.ToString(_txtState.Value);
                                dr["Zip"] = Convert.ToString(_txtZipCode.Value);
                                dr["Country"] = Convert.ToString(_txtCountry.Value);
                                dr["Company"] = Convert.ToString(_txtCompany.Value);
                                dr["EmailAddress"] = Convert.ToString(_txtEmailAdd.Value);
                                dr["CustomerID"] = 0;
                                dr["PhoneNumber"] = Convert.ToString(_txtTelephone.Value);
                                dr["FaxNumber"] = Convert.ToString(_txtFaxNumber.Value);
                                // The copied row is marked primary, since at this point it is the
                                // only shipping address.
                                dr["IsPrimary"] = 1;
                                dr["StoreID"] = _controller.CurrentCustomer.StoreID;
                                // The row is added without an ID value, so any later code that
                                // reads its ID cell gets DBNull.
                                _frmShippingAddress.dsShippingAddress.Tables[0].Rows.Add(dr);
                                _grdShippingAdd.DataBind();
                            }
                            else
                            {
                                CreateShippingAdd();
                            }
                        }
                        else
                        {
                            CreateShippingAdd();
                        }
                        break;
                    }

                // FN_REMOVE deletes the selected rows. With no selection it falls back to the
                // active row, and with neither it returns without doing anything.
                case "FN_REMOVE":
                    {
                        if (_grdShippingAdd.Selected.Rows.Count == 0)
                        {
                            if (_grdShippingAdd.ActiveRow == null)
                            {
                                return;
                            }

                            // Putting the active row into the selection lets the single
                            // DeleteShippingAddresses call below cover both cases.
                            _grdShippingAdd.Selected.Rows.Add(_grdShippingAdd.ActiveRow);
                        }

                        // The selected rows are copied into an array before deletion, so removing
                        // rows does not change the list being processed.
                        DeleteShippingAddresses(_grdShippingAdd.Selected.Rows.OfType<UltraGridRow>().ToArray());

                        break;
                    }

                case "FN_PROP":
                    {
                        ShippingAddress_Select();
                        break;
                    }

                case "FN_SETPRI":
                    {
                        ShippingAddress_SetPrimary();
                        break;
                    }

                // ARACCOUNT opens the customer's AR account only when the rights check or the
                // role-ID comparison below passes; otherwise an access-denied error is shown.
                case "ARACCOUNT":
                    var _securityMgr = ServiceFactory.Default.Resolve<ISecurityManager>();
                    // The rights check runs as a thread-pool task and is waited on synchronously,
                    // so the UI thread is blocked until it returns.
                    if (Task.Run(async () => await _securityMgr.HasAccessRightsAsync(ManagerRights.Customer.ACCOUNT)).GetAwaiter().GetResult() || Global.LoggedUser.UserRoleID == -91933321)
                    {
                        await _controller.OpenARAccountAsync();
                    }
                    else
                    {
                        Dialog.HandleError(ResAppText.ErrorAccessDenied(AppResource.FRM_NAME_ACCOUNT));
                    }

                    break;

                // The "delete" key has a case here but does nothing.
                case "delete":
                    {
                    }
                    break;
            }
        }

        /// <summary>
        /// Shippings the address_ set primary.
        /// </summary>
        private void ShippingAddress_SetPrimary()
        {
            // The active row is marked primary and its ID is recorded as PrimaryShipToID. An
            // unsaved row with a DBNull ID is marked primary, but PrimaryShipToID keeps its old
            // value.
            if (_grdShippingAdd.ActiveRow != null)
            {
                _grdShippingAdd.ActiveRow.Cells["IsPrimary"].Value = 1;
                if (_grdShippingAdd.ActiveRow.Cells["ID"].Value != DBNull.Value)
                {
                    _controller.CurrentCustomer.PrimaryShipToID = Convert.ToInt32(_grdShippingAdd.ActiveRow.Cells["ID"].Value);
                }
            }

            // Every other row is cleared so that at most one row shows IsPrimary = 1. With no
            // active row, IsActiveRow is false for every row, so all rows end up at 0.
            foreach (UltraGridRow grdRow in _grdShippingAdd.Rows)
            {
                if (!grdRow.IsActiveRow)
                {
                    grdRow.Cells["IsPrimary"].Value = 0;
                }
            }
        }

        /// <summary>
        /// Shippings the address_ select.
        /// </summary>
        private void ShippingAddress_Select()
        {
            // Nothing happens when the shipping table has no rows.
            if (_frmShippingAddress.dsShippingAddress.Tables[0].Rows.Count != 0)
            {
                if (_frmShippingAddress == null)
                {
                    _frmShippingAddress = new frmShippingAddress(this);
                }

                // ID stays 0 when there is no active row, takes the row's ID when it has one, and
                // becomes -1 when the ID is DBNull; the filter below finds a row only if one
                // carries that ID.
                int ID = 0;
                if (_grdShippingAdd.ActiveRow != null)
                {
                    if (_grdShippingAdd.ActiveRow.Cells["ID"].Value != DBNull.Value)
                    {
                        ID = Convert.ToInt32(_grdShippingAdd.ActiveRow.Cells["ID"].Value);
                        // GridRowIndex is read from the DataTable row at the grid row's Index,
                        // which relies on grid order and table order matching.
                        _frmShippingAddress.GridRowIndex = Convert.ToInt32(_frmShippingAddress.dsShippingAddress.Tables[0].Rows[_grdShippingAdd.ActiveRow.Index]["ID"]);
                    }
                    else
                    {
                        ID = -1;
                    }
                }

                // The filter text is built by concatenation, so ID 12 gives "ID=12"; when a row
                // matches, the dialog is given that DataRow to edit.
                DataRow[] dfDatarow = _frmShippingAddress.dsShippingAddress.Tables[0].Select("ID=" + ID);

                if (dfDatarow.Length >= 1)
                {
                    _frmShippingAddress.DataRow = dfDatarow[0];
                }

                // The dialog is shown only if OpenRecord accepts the edit. An OK result rebinds
                // the grid and copies the dialog's PrimaryShipToID onto the customer.
                if (_frmShippingAddress.OpenRecord(CardFormAction.Edit, ID))
                {
                    if (_frmShippingAddress.ShowDialog() == DialogResult.OK)
                    {
                        _grdShippingAdd.DataBind();

                        _controller.CurrentCustomer.PrimaryShipToID = _frmShippingAddress.PrimaryShipToID;

                        // If the dialog's primary box was checked, the active row becomes the only
                        // primary row.
                        if (_frmShippingAddress.IsPrimaryChecked)
                        {
                            ShippingAddress_SetPrimary();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the shipping add.
        /// </summary>
        private void CreateShippingAdd()
        {
            try
            {
                // The dialog is created on first use and then reused, so its DataSet and other
                // state carry over between calls.
                if (_frmShippingAddress == null)
                {
                    _frmShippingAddress = new frmShippingAddress(this);
                }

                // add
                if (_frmShippingAddress.OpenRecord(CardFormAction.Add, 0))
                {
                    // Only an OK result from the dialog, opened for a new record with ID 0,
                    // changes the grid.
                    if (_frmShippingAddress.ShowDialog() == DialogResult.OK)
                    {
                        _grdShippingAdd.DataBind();
                        // StoreID is written into the dialog's DataRow after the rebind, taken
                        // from the current customer.
                        _frmShippingAddress.DataRow["StoreID"] = _controller.CurrentCustomer.StoreID;
                        // For a new primary address, the rows whose ID equals the dialog's
                        // GridRowIndex are set primary and all other rows with an ID are cleared;
                        // rows with a DBNull ID are left as they are. Example: GridRowIndex 5 with
                        // rows 3, 5 and 7 leaves only row 5 true.
                        if (_frmShippingAddress.IsPrimaryChecked)
                        {
                            foreach (UltraGridRow grdRow in _grdShippingAdd.Rows)
                            {
                                if (grdRow.Cells["ID"].Value != DBNull.Value)
                                {
                                    if (Convert.ToInt32(grdRow.Cells["ID"].Value) == _frmShippingAddress.GridRowIndex)
                                    {
                                        grdRow.Cells["IsPrimary"].Value = true;
                                    }
                                    else
                                    {
                                        grdRow.Cells["IsPrimary"].Value = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Event raise when Picture editor button click event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinEditors.EditorButtonEventArgs"/> instance containing the event data.</param>
        private async void OnPictureEditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            // The "pic" button picks an image and copies it, "delete" removes the picture, and any
            // other key is ignored.
            switch (e.Button.Key)
            {
                case "pic":
                    {
                        OpenFileDialog openFile = new OpenFileDialog();
                        openFile.Title = AppResource.LBL_SELECT_PIC;
                        openFile.Filter = "Pictures(*.BMP;*.JPG;*.GIF;*.PNG;)|*.BMP;*.JPG;*.GIF;*.PNG;";

                        // Set the starting directory as the default images folder
                        openFile.InitialDirectory = ImageHelper.GetDefaultImagePath();

                        if (openFile.ShowDialog() == DialogResult.OK)
                        {
                            // The editor shows only the file name without its folder, while the
                            // full path is passed to the controller for copying.
                            _txtPicture.Text = openFile.SafeFileName;

                            // Asynchronously copy the file
                            await _controller.CopyFileAndGetNewFilePathAsync(openFile.FileName);
                        }
                        break;
                    }

                case "delete":
                    {
                        await _controller.TryRemoveItemPictureAsync();
                        break;
                    }
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Reads the controller's current customer on each access, so it follows any
        /// re-initialization.
        /// </summary>
        private CustomerModel _currentCustomer => _controller.CurrentCustomer;

        #region Other Methods

        /// <summary>
        /// Populates the customer alias and shipping address.
        /// </summary>
        private async Task PopulateCustomerAliasAndShippingAddress()
        {
            // Sync GUID generator.
            var syncGuidGenerator = ServiceFactory.Default
                .Resolve<ISyncGuidGenerator>();

            // Both query services are resolved on every call; the customer queries object is
            // resolved here but not used in this method.
            var custAliasQueries = ServiceFactory.Default
                .Resolve<ICustomerAliasQueries>();

            var custQueries = ServiceFactory.Default
                .Resolve<ICustomerQueries>();

            // Collects the aliases to write back: all new aliases and, for an existing customer,
            // all aliases saved earlier.
            var changeAliasList = new List<CustomerAliasModel>();
            // The alias grid's DataSource has to be an ObservableCollection of CustomerAliasModel;
            // for any other type the as-cast gives null.
            var custAliases = _grdCustomerAliase.DataSource as ObservableCollection<CustomerAliasModel>;

            // Set new SyncGuid for new CustomerAlias records.
            foreach (var newCustomerAlias in custAliases.Where(x => !x.IsNotNew))
            {
                // New aliases (IsNotNew false) get a fresh sync GUID on every call, including a
                // retry after a failed save.
                newCustomerAlias.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                changeAliasList.Add(newCustomerAlias);
            }

            // For a new customer (ID 0), only the new aliases are kept.
            if (_currentCustomer.ID != 0)
            {
                // Get any item in account alias that might have been changed by other users.
                var custAliasList = await custAliasQueries.GetCustomerAliasesByAccountNumber(_currentCustomer.AccountNumber);
                // get the update record with conflict
                foreach (var custAlias in custAliases.Where(x => x.IsNotNew))
                {
                    // IsUpdating is true when the database copy with the same ID has a different
                    // AccountAlias from the grid's; an alias that is not found in the database
                    // gets false.
                    var other = custAliasList.FirstOrDefault(x => x.ID == custAlias.ID);
                    custAlias.IsUpdating = other != null && other.AccountAlias != custAlias.AccountAlias;
                    changeAliasList.Add(custAlias);
                }
            }

            // The customer's alias collection is replaced outright by the combined list.
            _currentCustomer.CustomerAliasCollection = new ObservableCollection<CustomerAliasModel>(changeAliasList);

            var customerShippingList = new List<ShippingAddressModel>();
            // Set new SyncGuid for new ShippingAddress records.
            var custShippings = (_grdShippingAdd.DataSource as DataTable).ToList<ShippingAddressModel>();
            // Rows with AutoID 0 that are not flagged deleted count as new and get a sync GUID;
            // new rows that are flagged deleted are dropped.
            foreach (var newCustomerShipping in custShippings.Where(x => x.AutoID == 0 && !x.IsDeleted))
            {
                newCustomerShipping.SyncGuid = syncGuidGenerator.GenerateSyncGuid();
                customerShippingList.Add(newCustomerShipping);
            }

            if (_currentCustomer.ID != 0) // editing existing customer - keep the existing shipping addresses
            {
                // Saved rows (AutoID not 0) are kept whatever their IsDeleted value, so deletion
                // flags on them reach the customer model.
                foreach (var customerShipping in custShippings.Where(x => x.AutoID != 0))
                {
                    customerShippingList.Add(customerShipping);
                }
            }

            // As with aliases, the shipping collection is replaced wholesale rather than merged.
            _currentCustomer.ShippingAddressCollection = new ObservableCollection<ShippingAddressModel>(customerShippingList);
        }

        #region alias

        /// <summary>
        /// init and show alias form
        /// </summary>
        private void InitAndShowAliasForm()
        {
            // The alias dialog is created once and reused; subscribing only when it is created
            // keeps CustAlias_AddCustAlias from being attached more than once.
            if (_customerAliasForm == null)
            {
                _customerAliasForm = new frmCustomerAlias();
                // subscribe to event on the customer alias form when alias is added to grid
                _customerAliasForm.AddCustAlias += CustAlias_AddCustAlias;
            }
            // show the alias form
            _customerAliasForm.ShowDialog();
        }

        /// <summary>
        /// add the new alias
        /// </summary>
        /// <param name="newCustomerAlias">CustomerAlias</param>
        private void CustAlias_AddCustAlias(CustomerAliasModel newCustomerAlias)
        {
            // invalidAlias is cleared first and set to true only when a duplicate is found in the
            // database, so the alias form can read the result after raising the event.
            _customerAliasForm.invalidAlias = false;
            // A new connection is made for each alias; IsDuplicateAlias opens it, and it is closed
            // on both paths below.
            SqlConnection aliasCon = new SqlConnection(ServiceFactory.Default.Resolve<IConnectionStringFactory>().GetConnectionString());
            if (IsDuplicateAlias(aliasCon, newCustomerAlias.AccountAlias, newCustomerAlias.ID))
            {
                aliasCon.Close();
                Dialog.HandleValidation(string.Format(AppResource.MSG_DUPLICATEALISE, newCustomerAlias.AccountAlias));
                _customerAliasForm.invalidAlias = true;
                return;
            }
            aliasCon.Close();
            // A second check against the aliases already in CurrentCustomer catches duplicates
            // that are not saved yet; this case leaves invalidAlias false.
            if (_controller.CurrentCustomer.SearchAlias(newCustomerAlias.AccountAlias) is not null)
            {
                Dialog.HandleValidation(AppResource.MSG_DUPLICATE_CUSTALIAS);
                return;
            }
            // Adding the alias, refreshing the alias grid and setting HasChanges makes the form
            // count as modified.
            _currentCustomer.CustomerAliasCollection.Add(newCustomerAlias);
            FillAliases();
            _cardViewManager.changeTracking.HasChanges = true;
        }

        /// <summary>
        /// Validation check for duplicate Alias
        /// </summary>
        /// <param name="con">SqlConnection</param>
        /// <param name="Aliases">Aliases</param>
        /// <param name="AliasID">AliasID</param>
        /// <returns>True if it is duplicate else false.</returns>
        private bool IsDuplicateAlias(SqlConnection con, string Aliases, int AliasID)
        {
            // The connection must be closed when passed in, because Open is called here; the
            // caller closes it afterwards.
            con.Open();
            bool isDuplicate = false;
            SqlCommand cmd = new SqlCommand();
            // The query finds any CustomerAlias row with the same AccountAlias but a different ID,
            // so an alias being edited does not match itself.
            cmd.CommandText = "SELECT        CustomerAlias.*, AccountAlias AS Expr1\r\n";
            cmd.CommandText += "FROM            CustomerAlias\r\n";
            cmd.CommandText += "WHERE        (ID <> @ID) AND (AccountAlias = @AccountAlias)";
            // Both values are sent as typed parameters (an int and an nvarchar of length 50)
            // rather than concatenated into the SQL text.
            cmd.Parameters.AddRange(new[] {
                new SqlParameter("@ID", SqlDbType.Int, 4, "ID"),
                new SqlParameter("@AccountAlias", SqlDbType.NVarChar, 50, "AccountAlias")
            });
            cmd.Connection = con;
            cmd.Parameters["@AccountAlias"].Value = Aliases;
            cmd.Parameters["@ID"].Value = AliasID;
            SqlDataReader reader = cmd.ExecuteReader();

            // Only whether a row exists matters; no column values are read.
            if (reader.HasRows)
                isDuplicate = true;

            reader.Close();
            return isDuplicate;
        }

        #endregion alias

        /// <summary>
        /// fill Purchase history of Customer.
        /// </summary>
        /// <param name="id">customer id</param>
        private async Task FillPurchaseHistory(int id)
        {
            try
            {
                // History is queried only when id is positive; 0 or a negative id clears the grid.
                _grdPurchaseHis.DataSource = id > 0 ? await GetPurchaseHistory(id) : null;

                // DisableControls runs on every call, before the summary fields are filled.
                DisableControls();
                // A new customer shows zero totals formatted as currency in the current culture,
                // for example "$0.00" under en-US.
                if (_controller.CurrentCustomer.ID == 0)
                {
                    _txtLastVisit.Text = string.Empty;
                    _txtTotalVisit.Value = 0;
                    _txtTotalSales.Value = string.Format("{0:c}", 0d);
                    _txtSavings.Value = string.Format("{0:c}", 0d);
                    _txtVouchers.Value = string.Format("{0:c}", 0d);
                }
                else
                {
                    // The date and currency strings follow the current culture's short-date and
                    // currency formats.
                    _txtLastVisit.Text = _controller.CurrentCustomer.LastVisit.ToShortDateString();
                    _txtTotalVisit.Value = Convert.ToString(_controller.CurrentCustomer.TotalVisits);
                    _txtTotalSales.Value = string.Format("{0:c}", _controller.CurrentCustomer.TotalSales);
                    _txtSavings.Value = string.Format("{0:c}", _controller.CurrentCustomer.TotalSavings);
                    _txtVouchers.Value = string.Format("{0:c}", _controller.CurrentCustomer.Vouchers);
                }
            }
            catch (Exception ex)
            {
                // Any error is reported through GlobalRMS.HandleError with only its message and is
                // not rethrown.
                GlobalRMS.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Gets the purchase history.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private async Task<IEnumerable<PurchaseHistoryModel>> GetPurchaseHistory(int id)
        {
            // Loads the history by the current customer's AutoID, through the resolved customer
            // queries service.
            var qryService = ServiceFactory.Default
                .Resolve<ICustomerQueries>();

            return await qryService.GetPurchaseHistoryListByCustID(_controller.CurrentCustomer.AutoID);
        }

        #region "Shipping Address"

        /// <summary>
        /// Delete the shipping address
        /// </summary>
        /// <param name="ShipAddrID">Shipping Address ID</param>
        /// <returns>True or false</returns>
        public bool DeleteShippingAddress(int ShipAddrID)
        {
            // The delete runs in its own transaction on a connection from GlobalRMS's session
            // string; the result is true only when both the delete and the commit succeed.
            bool IsDeleted = false;

            SqlTransaction Trans = null;
            using (SqlConnection conn = new SqlConnection(GlobalRMS.DbRms.Session.ConnectionString))
            {
                conn.Open();
                try
                {
                    Trans = conn.BeginTransaction();
                    // Delete Shipping Address
                    GlobalRMS.DbRms.DO.CommandShippingAddress.DeleteShippingAddress(Trans, ShipAddrID);
                    Trans.Commit();
                    conn.Close();
                    IsDeleted = true;
                }
                catch (Exception)
                {
                    // Any exception triggers a rollback if a transaction was started and is then
                    // swallowed, so the caller only sees false.
                    if (Trans != null) Trans.Rollback();
                }

                return IsDeleted;
            }
        }

        #endregion "Shipping Address"

        #region "new methods"

        /// <summary>
        /// Stores the context that OnFormShownAsync passes to InitializeAsync, so it has to be set
        /// before the form is shown; returning this lets the call be chained.
        /// </summary>
        public CustomerDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        #endregion "new methods"

        #endregion Other Methods

        #region END Date_keyevent

        /// <summary>
        /// Each of the five date handlers passes its event to the shared
        /// OnDateControlAfterCheckStateChanged along with its own date editor.
        /// </summary>
        private void OnDate1AfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            OnDateControlAfterCheckStateChanged(e, _dteDate1);
        }

        private void OnDate2AfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            OnDateControlAfterCheckStateChanged(e, _dteDate2);
        }

        private void OnDate3AfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            OnDateControlAfterCheckStateChanged(e, _dteDate3);
        }

        private void OnDate4AfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            OnDateControlAfterCheckStateChanged(e, _dteDate4);
        }

        private void OnDate5AfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            OnDateControlAfterCheckStateChanged(e, _dteDate5);
        }

        #endregion END Date_keyevent
    }
}
