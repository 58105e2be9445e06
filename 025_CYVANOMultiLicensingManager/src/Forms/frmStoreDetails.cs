/*
 * Shows store details loaded from the licensing database in two panels: the left one can be
 * edited, and the right one holds a disabled copy of the same values. The ribbon's save tool sends
 * the edited values down one of two paths, chosen by the flag passed to the constructor. The login
 * path only writes the store record inside a transaction. The other path also makes sure the key
 * tables exist, asks the licensing service for keys, and writes one key row per returned item. The
 * public IsValidate flag carries each save method's verdict back to the tool-click handler, which
 * closes the form with OK only when it is true. Any other way of closing reports Cancel to the
 * caller.
 */
using CYVANO.MultiLicensingManager.Forms;
using CYVANO.MultiLicensingManager.Properties;
using MELDADEX.ProdLicense.Rules;
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.Forms
{
    public partial class frmStoreDetails : Form
    {
        /// <summary>
        /// Table names passed to CheckSingleTable; when LoadStoreDetails reads the store record,
        /// they decide the boolean it passes.
        /// </summary>
        private const string TableRR_AppKey = "RR_AppKey";
        private const string TableMELDADEX_SUBSCRIPTION = "MLM_SUBSCRIPTION";

        /// <summary>Holds the reference of license response</summary>
        private LicenseResponse lic_response = null;
        private string _storeKey = string.Empty;
        private string _dbKey = string.Empty;
        private string _productNo = string.Empty;
        /// <summary>
        /// Result of the last save attempt. ultraTB_ToolClick reads it right after calling a save
        /// method, and RecExit clears it so the caller can tell the form was left without saving.
        /// </summary>
        public bool IsValidate = true;
        private int seats;
        /// <summary>
        /// Store record read once by LoadStoreDetails. SaveStoreDetails later reads its isExtData
        /// and Name fields, so it must be loaded before any save runs.
        /// </summary>
        DatStore _dorSkey = null;
        /// <summary>
        /// Picks the save path in ultraTB_ToolClick: true runs SaveLoginStoreDetails and false runs
        /// SaveStoreDetails.
        /// </summary>
        private bool _IsLogin;
        private int _currentStep;

        /// <summary>
        /// The order matters here: InitializeComponent creates the labels and text boxes that
        /// AssignLabel and LoadStoreDetails then write into, so calling them earlier would fail on
        /// controls that do not exist yet.
        /// </summary>
        public frmStoreDetails(bool islogin)
        {
            _IsLogin = islogin;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.Text = Resource1.FRM_CUST_REG_PRODUCT;
            // Starts with no result. Only the RecSave path sets OK, and FormClosing turns anything
            // else into Cancel.
            DialogResult = DialogResult.None;
            AssignLabel();
            LoadStoreDetails();
        }
        /// <summary>
        /// Opens its own connection for this one read. It checks for the RR_AppKey table first and
        /// looks for MLM_SUBSCRIPTION only when that check fails. The argument to
        /// GetDetailsForStoreKey is therefore true only when neither check succeeds. Every field of
        /// the record is then copied into the editable boxes and again into the disabled copies.
        /// </summary>
        private void LoadStoreDetails()
        {
            using (SqlConnection cnn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
            {
                cnn.Open();
                bool _issingle = Global.ApplicationSession.Database.CheckSingleTable(cnn, TableRR_AppKey);
                if (!_issingle)
                {
                    _issingle = Global.ApplicationSession.Database.CheckSingleTable(cnn, TableMELDADEX_SUBSCRIPTION);
                }
                _dorSkey = docDataKey.GetDetailsForStoreKey(cnn, !_issingle);
                txtStoreName.Text = _dorSkey.Name;
                txtStoreAddr1.Text = _dorSkey.Street;
                txtStoreAddr2.Text = _dorSkey.Address;
                txtCity.Text = _dorSkey.City;
                txtState.Text = _dorSkey.State;
                txtZip.Text = _dorSkey.Zip;
                txtPhone.Text = _dorSkey.Phone;
                txtFax.Text = _dorSkey.Fax;
                txtEmail.Text = _dorSkey.Email;
                txtCountry.Text = _dorSkey.Country;

                // The disabled right-hand panel shows the same record. These boxes are filled only
                // here and are never read back, so edits made in the left panel do not appear in
                // them.
                txtstoreNm.Text = _dorSkey.Name;
                txtAdd.Text = _dorSkey.Street;
                txtAdd1.Text = _dorSkey.Address;
                txtCity1.Text = _dorSkey.City;
                txtState1.Text = _dorSkey.State;
                txtZip1.Text = _dorSkey.Zip;
                txtPhone1.Text = _dorSkey.Phone;
                txtFax1.Text = _dorSkey.Fax;
                txtEmail1.Text = _dorSkey.Email;
                txtCountry1.Text = _dorSkey.Country;
                cnn.Close();
            }
        }
        public static bool isValidEmail(string inputEmail)
        {
            Regex re = new Regex(@"^([a-zA-Z0-9_\-\.\+\']+)@((\[[0-9]{1,3}" +
                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                  ".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$");
            if (re.IsMatch(inputEmail))
                return true;
            MessageBox.Show(Resource1.VAL_INVALID_EMAIL, Resource1.LBL_RR_LICENSING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;

        }
        /// <summary>
        /// Replaces the captions from the designer with resource strings and adds a colon to each
        /// field caption. Both panels use the same field captions, but each has its own header
        /// string.
        /// </summary>
        private void AssignLabel()
        {
            lblStoreDetails.Text = Resource1.LBL_ENTER_STORE_DETAILS;
            lblStoreName.Text = Resource1.LBL_STORE_NAME + ":";
            lblStoreAddress.Text = Resource1.LBL_ADDRESS + ":";
            lblCityState.Text = Resource1.LBL_CITY_STATE + ":";
            lblZipCountry.Text = Resource1.LBL_ZIP_COUNTRY + ":";
            lblPhoneFax.Text = Resource1.LBL_PHONE_FAX + ":";
            lblEmailAddr.Text = Resource1.LBL_EMAIL_ADDRESS + ":";
            
            label4.Text = Resource1.LBL_ENTER_STORE_DETAILS1;
            label8.Text = Resource1.LBL_STORE_NAME + ":";
            label9.Text = Resource1.LBL_ADDRESS + ":";
            label10.Text = Resource1.LBL_CITY_STATE + ":";
            label11.Text = Resource1.LBL_ZIP_COUNTRY + ":";
            label12.Text = Resource1.LBL_PHONE_FAX + ":";
            label13.Text = Resource1.LBL_EMAIL_ADDRESS + ":";
        }
        /// <summary>
        /// The designer creates this button hidden and with CausesValidation off, so if it is
        /// shown, clicking it closes the form without triggering the email check.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Works while a text box has focus because the designer turns on KeyPreview for the form.
        /// The form then closes with Cancel, as FormClosing sets it.
        /// </summary>
        private void frmCustomerRegDetails_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }

        }

        /// <summary>
        /// Runs when focus leaves the email box. An empty or blank address is allowed. A non-empty
        /// one that fails isValidEmail gets the warning from that method and focus is moved back.
        /// e.Cancel is left unchanged.
        /// </summary>
        private void txtEmail_Validating(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtEmail.Text.Trim()))
            {
                if (!isValidEmail(txtEmail.Text.Trim()))
                {
                    txtEmail.Focus();
                    return;
                }
            }
        }

        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
        }

        /// <summary>
        /// Tools are told apart only by their key string. The designer wires this handler to the
        /// ribbon's RecSave and RecExit buttons; any other key falls through the switch and does
        /// nothing.
        /// </summary>
        private void ultraTB_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            string toolkey = e.Tool.Key;
            switch (toolkey)
            {
                case "RecSave":
                    if (_IsLogin)
                    {
                        SaveLoginStoreDetails();
                    }
                    else
                    {
                        SaveStoreDetails();
                    }
                    // The save methods set IsValidate. When a save stops on a validation or
                    // confirmation step, the flag is false and the form stays open for more edits.
                    if (IsValidate)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    break;
                case "RecExit":
                    IsValidate = false;
                    DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    Close();
                    break;
            }
        }

        /// <summary>
        /// Used for the login path. It needs non-blank name, first address line and city, then asks
        /// for confirmation. It then writes only the store record in one transaction; no license
        /// keys are requested.
        /// </summary>
        private void SaveLoginStoreDetails()
        {
            var param = new StoreDetails();
            //Check for empty store name and address
            if (string.IsNullOrEmpty(txtStoreName.Text.Trim()) || string.IsNullOrEmpty(txtStoreAddr1.Text.Trim()) || string.IsNullOrEmpty(txtCity.Text.Trim()))
            {
                IsValidate = false;
                MessageBox.Show(Resource1.VAL_ENTER_STORE_DETAILS, Resource1.LBL_RR_LICENSING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtStoreName.Focus();
                return;
            }

            // This word is used only in the confirmation text: HQ mode says Central and every
            // other mode says Store.
            string name = Global.ApplicationMode() == EnumApplicationMode.HQ ? "Central" : "Store";

            if (MessageBox.Show("Please ensure the " + name + " details are correct.", Resource1.LBL_RR_LICENSING, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
            {
                this.IsValidate = false;
                return;
            }
            // Set before the database work, so an exception caught below leaves the flag true.
            this.IsValidate = true;

            // Shows a wait cursor until the finally block puts the default back, whether the write
            // succeeds or throws.
            this.Cursor = Cursors.WaitCursor;
            using (SqlConnection cnn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
            {
                cnn.Open();
                try
                {
                    SqlTransaction transaction = null;
                    transaction = cnn.BeginTransaction();

                    // Values are trimmed before they are stored. The optional fields (second
                    // address line, state, zip, phone, fax, email, country) may be empty strings.
                    param.name = txtStoreName.Text.Trim();
                    param.address = txtStoreAddr1.Text.Trim();
                    param.address2 = txtStoreAddr2.Text.Trim();
                    param.city = txtCity.Text.Trim();
                    param.state = txtState.Text.Trim();
                    param.postal_code = txtZip.Text.Trim();
                    param.phone = txtPhone.Text.Trim();
                    param.fax = txtFax.Text.Trim();
                    param.email = txtEmail.Text.Trim();
                    param.country = txtCountry.Text.Trim();

                    if (Global.AppMode == EnumApplicationMode.Store)
                    {
                        Global.ApplicationSession.Command.InsertStoreDetails(transaction, param);
                    }
                    else
                    {
                        Global.ApplicationSession.Command.InsertHQStoreDetails(transaction, param);
                    }

                    if (Global.ApplicationMode() == EnumApplicationMode.HQ)
                    {
                        Global.ApplicationSession.Command.InsertHQStoreDetails(transaction, param);
                    }
                    else
                    {
                        Global.ApplicationSession.Command.InsertStoreDetails(transaction, param);
                    }
                    // Only this commit makes the record permanent. If an insert throws, the catch
                    // blocks below run and no commit happens.
                    transaction.Commit();
                }
                catch (WebException)
                {
                    MessageBox.Show(Resource1.LBL_NOT_REACH_SERVER, Resource1.LBL_RR_LICENSING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resource1.LBL_RR_LICENSING_SERVER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }

                // Runs after every completed attempt, whether it succeeded or was caught. Only the
                // validation and confirmation returns above keep the form open.
                this.Close();
            }
        }

        /// <summary>
        /// Used when the form is not opened for login. It validates, saves the store record in a
        /// transaction, and then asks the licensing service for keys for every token from
        /// BuildRequest. Each returned item becomes an update or insert in the key or subscription
        /// table that fits its license type and product type. isLicSync records whether any item
        /// was written, and it decides the restart notice at the end.
        /// </summary>
        private void SaveStoreDetails()
        {
            bool isLicSync = false;
            var param = new UpdateStoreDetails();
            bool isNewDatabase;
            // Stored data that already has its ext data skips this block. The warning that the
            // details can not be corrected later appears only for a record that does not have it
            // yet.
            if (!_dorSkey.isExtData)
            {
                //Check for empty store name and address
                if (string.IsNullOrEmpty(txtStoreName.Text.Trim()) || string.IsNullOrEmpty(txtStoreAddr1.Text.Trim()) || string.IsNullOrEmpty(txtCity.Text.Trim()))
                {
                    IsValidate = false;
                    MessageBox.Show(Resource1.VAL_ENTER_STORE_DETAILS, Resource1.LBL_RR_LICENSING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtStoreName.Focus();
                    return;
                }

                string name = Global.ApplicationMode() == EnumApplicationMode.HQ ? "Central" : "Store";

                if (MessageBox.Show("Please ensure the " + name + " details are correct.This can not be corrected after the " + name + " is licensed.\r\n Continue ?", Resource1.LBL_RR_LICENSING, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != System.Windows.Forms.DialogResult.Yes)
                {
                    IsValidate = false;
                    return;
                }
                else
                {
                    IsValidate = true;
                }
            }

            // A second required-field check that runs in every case. When a box is empty as typed,
            // the trimmed check repeats and stops the save. When all three have text, IsValidate
            // only mirrors whether the loaded Name is non-empty. That branch does not return, so
            // the save below still runs, and only the closing in ultraTB_ToolClick depends on the
            // flag.
            if (string.IsNullOrEmpty(txtStoreName.Text) || string.IsNullOrEmpty(txtStoreAddr1.Text) || string.IsNullOrEmpty(txtCity.Text))
            {
                if (string.IsNullOrEmpty(txtStoreName.Text.Trim()) || string.IsNullOrEmpty(txtStoreAddr1.Text.Trim()) || string.IsNullOrEmpty(txtCity.Text.Trim()))
                {
                    MessageBox.Show(Resource1.VAL_ENTER_STORE_DETAILS, Resource1.LBL_RR_LICENSING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtStoreName.Focus();
                    IsValidate = false;
                    return;
                }
                else
                {
                    IsValidate = true;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(_dorSkey.Name))
                    IsValidate = false;
                else
                    IsValidate = true;
            }

            // With no connection the method returns before touching the database. IsValidate keeps
            // the value set above, so ultraTB_ToolClick may still close the form.
            if (!Global.IsInternetConnected(String.Empty)) return;

            this.Cursor = Cursors.WaitCursor;
            isNewDatabase = false;
            using (SqlConnection cnn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
            {
                cnn.Open();
                // The tokens are gathered before any database work and sent later as license_keys
                // in the service request.
                string[] all = new string[] { };
                all = BuildRequest.GetALLTokens();
                // An empty database key means the app-key store has not been set up. It is
                // initialised and the key read again, and isNewDatabase then makes every response
                // item call StoreExtData.
                _dbKey = GenerateKey.DatabaseKey(cnn);
                if (string.IsNullOrEmpty(_dbKey))
                {
                    docDataKey.InitAppKeyDatabase();
                    _dbKey = GenerateKey.DatabaseKey(cnn);
                    isNewDatabase = true;
                }
                if (Global.LicenseType == EnumLicenseType.Subscription)
                {
                    // Checks sysobjects for a user table named MLM_Subscription. If the query
                    // itself fails, the table counts as missing and is initialised.
                    bool isMLMSub = true;
                    try
                    {
                        SqlCommand cmd2 = new SqlCommand("select case when exists((select * from dbo.sysobjects where id = object_id('[dbo].[MLM_Subscription]') AND type in (N'U'))) then 1 else 0 end", cnn);
                        isMLMSub = (int)cmd2.ExecuteScalar() == 1;
                    }
                    catch
                    { isMLMSub = false; }
                    if (!isMLMSub)
                        docDataKey.InitMLMSubScriptionDatabase();
                }
                // The transaction covers only the store detail inserts. It commits before the keys
                // are generated and before the service call, so a later network or parsing failure
                // leaves the store details saved.
                try
                {
                    SqlTransaction transaction = null;
                    transaction = cnn.BeginTransaction();
                    param.name = txtStoreName.Text.Trim();
                    param.address = txtStoreAddr1.Text.Trim();
                    param.address2 = txtStoreAddr2.Text.Trim();
                    param.city = txtCity.Text.Trim();
                    param.state = txtState.Text.Trim();
                    param.postal_code = txtZip.Text.Trim();
                    param.phone = txtPhone.Text.Trim();
                    param.fax = txtFax.Text.Trim();
                    param.email = txtEmail.Text.Trim();
                    param.country = txtCountry.Text.Trim();

                    if (Global.AppMode == EnumApplicationMode.Store)
                    {
                        Global.ApplicationSession.Command.InsertStoreDetails(transaction, param);
                    }
                    else
                    {
                        Global.ApplicationSession.Command.InsertHQStoreDetails(transaction, param);
                    }

                    if (Global.ApplicationMode() == EnumApplicationMode.HQ)
                    {
                        Global.ApplicationSession.Command.InsertHQStoreDetails(transaction, param);
                    }
                    else
                    {
                        Global.ApplicationSession.Command.InsertStoreDetails(transaction, param);
                    }
                    transaction.Commit();
                    // These calls run on the connection after the commit. The database and store
                    // keys are read again here, because the inserts and StoreExtData may have
                    // changed what they are computed from.
                    GenerateKey.StoreExtData(cnn);
                    GenerateKey.StoreUpdateMLMExtData(cnn);
                    _dbKey = GenerateKey.DatabaseKey(cnn);
                    _storeKey = GenerateKey.StoreKey(cnn);
                    // param is replaced by a fresh object from BuildRequest, so the values typed
                    // above reach the service only through what that call builds. The keys and
                    // tokens are then added to it.
                    param = BuildRequest.GetStoreDetails();
                    param.account_key = _dbKey;
                    param.store_key = _storeKey;
                    param.license_keys = all;
                    // A null response writes no keys, leaves isLicSync false and closes the form.
                    LicenseResponseAllKey licResponse = Global.GenerateKey(param);
                    if (licResponse != null)
                    {
                        // All four key and terminal tables are created if missing before any item
                        // is written, so the update and insert calls in the loop find their
                        // tables.
                        if (!Global.ApplicationSession.Database.CheckSingleTable(cnn, TableRR_AppKey))
                            Global.ApplicationSession.Command.CreateRR_AppKey(cnn);
                        if (!Global.ApplicationSession.Database.CheckSingleTable(cnn, "MLM_AppKey"))
                            Global.ApplicationSession.Command.CreateMLM_AppKey(cnn);
                        if (!Global.ApplicationSession.Database.CheckSingleTable(cnn, "MLM_AppTerminal"))
                            Global.ApplicationSession.Command.CreateMLM_AppTerminal(cnn);
                        if (!Global.ApplicationSession.Database.CheckSingleTable(cnn, "RR_AppTerminal"))
                            Global.ApplicationSession.Command.CreateRR_AppTerminal(cnn);
                        // Each item overwrites Global.LicenseType and Global.IsMELDADEXProduct, so the
                        // branch taken below depends only on the current item. A type ending in
                        // "-NFR" maps to its base type. Any other string must match an
                        // EnumLicenseType name exactly, or Enum.Parse throws. The general handler
                        // then reports the error, and keys written for earlier items stay in the
                        // database, because these writes run on the connection after the
                        // transaction has committed.
                        foreach (var g in licResponse.Items)
                        {
                            if (Convert.ToString(g.license_type) == "Perpetual-NFR")
                            {
                                Global.LicenseType = EnumLicenseType.Perpetual;
                            }
                            else if (Convert.ToString(g.license_type) == "Subscription-NFR")
                            {
                                Global.LicenseType = EnumLicenseType.Subscription;
                            }
                            else
                            {
                                Global.LicenseType = (EnumLicenseType)Enum.Parse(typeof(EnumLicenseType), g.license_type);
                            }

                            if (Convert.ToString(g.product_type) == "MELDADEX")
                            {
                                Global.IsMELDADEXProduct = true;
                            }
                            else
                            {
                                Global.IsMELDADEXProduct = false;
                            }

                            // Reused inside the subscription branches as the table-exists flag. It
                            // starts true so the perpetual branch never sees an unset value.
                            bool _issingle = true;
                            if (isNewDatabase || !_dorSkey.isExtData)
                            {
                                GenerateKey.StoreExtData(cnn);
                            }

                            // Perpetual items try an update first. A return of 0 is treated as no
                            // matching row, and an insert follows that uses the response-level
                            // expiry date and the literal "NULL" as old key. Each outcome is
                            // reported along with the item's store_type, which must parse as a
                            // Storetype name or the general handler catches the exception.
                            if (Global.LicenseType == EnumLicenseType.Perpetual)
                            {
                                if (g.product_type == "MELDADEX")
                                {
                                    if (Global.ApplicationSession.Command.UpdateProductKeyByDate(cnn, Convert.ToInt32(g.product_number), g.license_key, g.product_name, Convert.ToDouble(g.product_version), g.expiry_date, g.old_license_key) == 0)
                                    {
                                        Global.ApplicationSession.Command.InsertProductKey(cnn, Convert.ToInt32(g.product_number), g.license_key, g.product_name, Convert.ToDouble(g.product_version), licResponse.expiry_date, "NULL");
                                        Global.ReportMLMActivityToOP(EnumMLMActions.UpdateLicense, (Storetype)Enum.Parse(typeof(Storetype), g.store_type), g.license_key, "Insert record in RR_AppKey." + "product_number: " + g.product_number + "license_key:" + g.license_key);
                                    }
                                    else
                                    {
                                        Global.ReportMLMActivityToOP(EnumMLMActions.UpdateLicense, (Storetype)Enum.Parse(typeof(Storetype), g.store_type), g.license_key, "Update record in RR_AppKey." + "product_number: " + g.product_number + "license_key:" + g.license_key);
                                    }
                                }
                                else
                                {
                                    // The non-MELDADEX perpetual path makes sure MLM_AppKey exists
                                    // and stores MLM ext data before writing. Its update passes
                                    // the response-level old_license_key, while the MELDADEX
                                    // branch passes the item's own.
                                    if (!Global.ApplicationSession.Command.CheckTable(cnn, "MLM_AppKey"))
                                        docDataKey.InitAppMLMKeyDatabase();
                                    GenerateKey.StoreMLMExtData(cnn);
                                    if (Global.ApplicationSession.Command.UpdateMLMProductKeyByDate(cnn, Convert.ToInt32(g.product_number), g.license_key, g.product_name, Convert.ToDouble(g.product_version), g.expiry_date, licResponse.old_license_key) == 0)
                                    {
                                        Global.ApplicationSession.Command.InsertMLMProductKey(cnn, Convert.ToInt32(g.product_number), g.license_key, g.product_name, Convert.ToDouble(g.product_version), licResponse.expiry_date, "NULL");
                                        Global.ReportMLMActivityToOP(EnumMLMActions.UpdateLicense, (Storetype)Enum.Parse(typeof(Storetype), g.store_type), g.license_key, "Insert record in MLM_AppKey." + "product_number: " + g.product_number + "license_key:" + g.license_key + " old_license_key:" + g.old_license_key);
                                    }
                                    else
                                    {
                                        Global.ReportMLMActivityToOP(EnumMLMActions.UpdateLicense, (Storetype)Enum.Parse(typeof(Storetype), g.store_type), g.license_key, "Update record in MLM_AppKey." + "product_number: " + g.product_number + "license_key:" + g.license_key + " old_license_key:" + g.old_license_key);
                                    }
                                }
                                // An item whose parsed type is neither Perpetual nor Subscription
                                // skips both branches and leaves isLicSync unchanged.
                                isLicSync = true;
                            }
                            else if (Global.LicenseType == EnumLicenseType.Subscription)
                            {
                                // Subscription items follow the same update-then-insert pattern as
                                // perpetual ones, but they use the item's expiry date for both
                                // calls. The table is chosen by product type, and it is checked
                                // with the same sysobjects query, where a failed query counts as a
                                // missing table.
                                if (g.product_type == "MELDADEX")
                                {
                                    try
                                    {
                                        SqlCommand cmd2 = new SqlCommand("select case when exists((select * from dbo.sysobjects where id = object_id('[dbo].[MELDADEX_Subscription]') AND type in (N'U'))) then 1 else 0 end", cnn);
                                        _issingle = (int)cmd2.ExecuteScalar() == 1;
                                    }
                                    catch
                                    { _issingle = false; }
                                    if (!_issingle)
                                        docDataKey.InitSubScriptionDatabase();
                                    if (Global.ApplicationSession.Command.UpdateSubscriptionProductKeyByDate(cnn, Convert.ToInt32(g.product_number), g.license_key, g.product_name, Convert.ToDouble(g.product_version), g.expiry_date, g.old_license_key) == 0)
                                    {
                                        Global.ApplicationSession.Command.InsertSubscriptionProductKey(cnn, Convert.ToInt32(g.product_number), g.license_key, g.product_name, Convert.ToDouble(g.product_version), g.expiry_date, "NULL");
                                        Global.ReportMLMActivityToOP(EnumMLMActions.UpdateLicense, (Storetype)Enum.Parse(typeof(Storetype), g.store_type), g.license_key, "Insert record in MELDADEX_Subscription." + "product_number: " + g.product_number + " license_key:" + g.license_key + " old_license_key:" + g.old_license_key);
                                    }
                                    else
                                    {
                                        Global.ReportMLMActivityToOP(EnumMLMActions.UpdateLicense, (Storetype)Enum.Parse(typeof(Storetype), g.store_type), g.license_key, "Update record in MELDADEX_Subscription." + "product_number: " + g.product_number + " license_key:" + g.license_key + " old_license_key:" + g.old_license_key);
                                    }

                                    isLicSync = true;
                                }
                                else
                                {
                                    try
                                    {
                                        SqlCommand cmd2 = new SqlCommand("select case when exists((select * from dbo.sysobjects where id = object_id('[dbo].[MLM_Subscription]') AND type in (N'U'))) then 1 else 0 end", cnn);
                                        _issingle = (int)cmd2.ExecuteScalar() == 1;
                                    }
                                    catch
                                    { _issingle = false; }

                                    if (!_issingle)
                                        docDataKey.InitMLMSubScriptionDatabase();

                                    if (Global.ApplicationSession.Command.UpdateMLMSubscriptionProductKeyByDate(cnn, Convert.ToInt32(g.product_number), g.license_key, g.product_name, Convert.ToDouble(g.product_version), g.expiry_date, g.old_license_key) == 0)
                                    {
                                        Global.ApplicationSession.Command.InsertMLMSubscriptionProductKey(cnn, Convert.ToInt32(g.product_number), g.license_key, g.product_name, Convert.ToDouble(g.product_version), g.expiry_date, "NULL");
                                        Global.ReportMLMActivityToOP(EnumMLMActions.UpdateLicense, (Storetype)Enum.Parse(typeof(Storetype), g.store_type), g.license_key, "Insert record in MLM_Subscription." + "product_number: " + g.product_number + " license_key:" + g.license_key + " old_license_key:" + g.old_license_key);
                                    }
                                    else
                                    {
                                        Global.ReportMLMActivityToOP(EnumMLMActions.UpdateLicense, (Storetype)Enum.Parse(typeof(Storetype), g.store_type), g.license_key, "Update record in MLM_Subscription." + "product_number: " + g.product_number + " license_key:" + g.license_key + " old_license_key:" + g.old_license_key);
                                    }
                                    isLicSync = true;
                                }
                            }

                            this.Cursor = Cursors.Default;
                            // Runs for every item, so the session expiry comes from the response
                            // as a whole, not from each item. The last item decides the value that
                            // remains.
                            Global.ApplicationSession.ExpiryDate = Convert.ToDateTime(licResponse.expiry_date);
                            // The next item parses its own type over this value, so this reset
                            // only decides what Global.LicenseType holds after the loop ends.
                            Global.LicenseType = EnumLicenseType.Perpetual;
                          

                        }
                        // Runs once after all items have been written and is skipped if any item
                        // threw.
                        Global.KeyresetCache();
                    }
                    else
                    {
                        isLicSync = false;
                        this.Close();
                    }
                }
                catch (WebException)
                {
                    // Both catch blocks clear isLicSync, so the restart notice appears only when
                    // the whole loop finished without an exception. The WebException path also
                    // closes the form.
                    isLicSync = false;
                    MessageBox.Show(Resource1.LBL_NOT_REACH_SERVER, Resource1.LBL_RR_LICENSING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }
                catch (Exception ex)
                {
                    isLicSync = false;
                    MessageBox.Show(ex.Message, Resource1.LBL_RR_LICENSING_SERVER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }

                // Shown only when at least one response item went through a perpetual or
                // subscription write and no exception interrupted the loop.
                if (isLicSync) MessageBox.Show("Please restart MELDADEX Terminal(s) for the changes to take effect.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Any close that has not set OK, such as Escape, the Cancel button, RecExit or a Close
        /// call inside a save method, reaches the caller as Cancel, never as None.
        /// </summary>
        private void frmStoreDetails_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

  
    }
}
