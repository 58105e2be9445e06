/*
 * Walks the user through making a SQL Server backup file of the application database, either a
 * diagnostic backup (SelectOption 0) or a template backup (SelectOption 1). The checkbox page sets
 * SelectOption, the folder page fills folderPath, and the second Next click runs Process. Process
 * backs the live database up to a scratch file under CommonApplicationData, restores it as a new
 * database, drops tables from it and inserts the store details loaded by LoadStoreDetails. For a
 * diagnostic backup Process writes the final .bak itself and drops the copy; for a template backup
 * it leaves the copy named in TempDBName, and CmdNext_Click then backs that copy up and drops it.
 * ManageStep redraws the panels and buttons for whichever step _currentStep holds, and a failure
 * in Process puts _currentStep back to 0.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;
using MELDADEX.ProdLicense.Rules;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using CYVANO.MultiLicensingManager.Properties;


namespace CYVANO.MultiLicensingManager.Forms
{
    public partial class frmDatabaseWizard : Form
    {
        #region [Variable]
        /// <summary>
        /// Table names probed in order by LoadStoreDetails; whether either exists decides how the
        /// store key details are read.
        /// </summary>
        private const string TableRR_AppKey = "RR_AppKey";
        private const string TableMELDADEX_SUBSCRIPTION = "MLM_SUBSCRIPTION";
        private readonly LicenseResponse lic_response;
        private string _storeKey = string.Empty;
        private string _dbKey = string.Empty;
        private string _productNo = string.Empty;
        /// <summary>
        /// Store name, address and contact details, filled by LoadStoreDetails inside Process and
        /// read both there and by the template branch of CmdNext_Click, so they are only set once
        /// Process has run.
        /// </summary>
        DatStore _dorSkey;
        /// <summary>
        /// HQ id read from the database, built into every backup file name and copy name.
        /// </summary>
        int HQID;
        int seats;
        /// <summary>
        /// Wizard page: 0 is the option checkboxes, 1 the folder picker, 2 the running backup. Next
        /// adds one, Back subtracts one, and a failed Process sets it back to 0.
        /// </summary>
        private int _currentStep;
        /// <summary>
        /// Path of the final .bak for a diagnostic backup; in the template branch of Process it
        /// briefly holds the scratch file path until CmdNext_Click replaces it with the final
        /// template path.
        /// </summary>
        string strpath = string.Empty;
        /// <summary>
        /// Five random characters that keep the scratch .bak file names in CommonApplicationData
        /// apart between runs.
        /// </summary>
        string strRandom = string.Empty;
        /// <summary>
        /// Folder chosen on step 1, copied from txtEditorbtn when step 2 starts.
        /// </summary>
        string folderPath = string.Empty;
        string serverName = string.Empty;
        /// <summary>
        /// Name of the restored template copy, set by Process for SelectOption 1 and used
        /// afterwards by CmdNext_Click to back the copy up and then drop it.
        /// </summary>
        string TempDBName = string.Empty;
        /// <summary>
        /// 0 selects the diagnostic backup and 1 the template backup; set by the checkbox handlers
        /// and read again from the checkboxes when leaving step 1. Starts at 0, so the diagnostic
        /// option is the default.
        /// </summary>
        int SelectOption = 0;
        #endregion
        #region[Form Initialization/UnLoad]
        public frmDatabaseWizard()
        {
            InitializeComponent();
            // The smaller size shows only the left-hand page; pnlStoreDetails' designer position
            // and the hidden radio buttons fall outside it until ManageStep moves a panel into
            // place.
            Size = new Size(495, 344);
            this.Text = "Database Wizard";
            // Step 0 is drawn before the Click handlers are attached; Next stays disabled here
            // because rdbkpdb starts unchecked, and only a checkbox handler enables it.
            ManageStep(0);
            // The designer also wires cmdNext to cmdNext_Click_1, which is empty, so this handler
            // carries all Next behaviour.
            cmdNext.Click += CmdNext_Click;
            cmdBack.Click += CmdBack_Click;

            cmdFinish.Click += cmdFinish_Click;
        }

        /// <summary>
        /// Opens its own connection, disposed on leaving the using block. GetDetailsForStoreKey
        /// gets true only when neither RR_AppKey nor MLM_SUBSCRIPTION exists; the second table is
        /// probed only if the first is missing.
        /// </summary>
        private void LoadStoreDetails()
        {
            using (var connection = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {
                connection.Open();
                var withSub = Global.ApplicationSession.Database.CheckSingleTable(connection, TableRR_AppKey);
                if (!withSub)
                {
                    withSub = Global.ApplicationSession.Database.CheckSingleTable(connection, TableMELDADEX_SUBSCRIPTION);
                }
                _dorSkey = docDataKey.GetDetailsForStoreKey(connection, !withSub);// True If Not Exist Base Old
                HQID = Global.ApplicationSession.Command.GetHQID(connection);
            }
        }
        private void ChkConfirmCust_CheckedChanged(object sender, EventArgs e)
        {

        }


        private void CmdBack_Click(object sender, EventArgs e)
        {
            // ManageStep disables Back on step 0, so this handler is not expected to take the
            // counter below zero.
            _currentStep--;
            ManageStep(_currentStep);

        }
        #endregion
        #region [Function]
        /// <summary>
        /// Returns true when the whole string matches; otherwise shows the invalid-email warning
        /// before returning false, so calling it has a visible side effect.
        /// </summary>
        public static bool isValidEmail(string inputEmail)
        {
            // Local part is letters, digits and _ - . + '; the domain is either a bracket followed
            // by three dotted groups of 1 to 3 digits, or one or more dotted labels, and it ends
            // with 2 to 4 letters or 1 to 3 digits plus an optional closing bracket.
            string strRegex = @"^([a-zA-Z0-9_\-\.\+\']+)@((\[[0-9]{1,3}" +
                @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";


            // A null input makes IsMatch throw ArgumentNullException.
            var re = new Regex(strRegex);
            if (re.IsMatch(inputEmail))
            {
                return (true);
            }
            MessageBox.Show(Resource1.VAL_INVALID_EMAIL, Resource1.LBL_RR_LICENSING, MessageBoxButtons.OK,
               MessageBoxIcon.Warning);
            return (false);
        }
        #endregion


        #region Events
        /// <summary>
        /// Each click moves one page on. Leaving step 1 re-reads the checkboxes into SelectOption,
        /// reaching step 2 with a folder runs Process, and for a template backup the rest of the
        /// method backs up the copy Process made and then drops it.
        /// </summary>
        private void CmdNext_Click(object sender, EventArgs e)
        {


            // If neither box is checked, SelectOption keeps its earlier value; if both were
            // checked, the template option wins because it is tested last.
            if (_currentStep == 1)
            {
                if (chkDiagBKP.Checked)
                    SelectOption = 0;
                if (chkTempDb.Checked)
                    SelectOption = 1;
            }
            // ManageStep runs before the folder check, so step 2's empty-folder warning or its
            // Please wait layout is shown first.
            _currentStep++;
            ManageStep(_currentStep);
            if (_currentStep == 2)
            {
                // With no folder the counter goes back to 1, so the next click tries step 2 again;
                // the return also skips the template backup below.
                if (string.IsNullOrEmpty(txtEditorbtn.Text))
                {
                    _currentStep--;
                    return;
                }
                else
                {
                    folderPath = txtEditorbtn.Text;
                    // Process sets _currentStep to 0 on failure, which makes the step 2 test below
                    // false and skips the template backup.
                    Process();
                }
            }

            if (_currentStep == 1 && SelectOption == 2)
            {
                Process();
            }
            // Reached only after Process has run for the template option, so _dorSkey, HQID,
            // TempDBName and Global.CustomerIncluded are set.
            if (_currentStep == 2 && SelectOption == 1)
            {
                // Keeps letters, digits, dots and underscores of the store name; for example
                // "Store #5-A" becomes "Store5A".
                string cleanText = RemoveSpecialCharacters(_dorSkey.Name);
                // The file name ends in EC when the customer tables were cleared in Process and IC
                // when customer data was kept. The time parts are unpadded numbers, and the month
                // is the culture's abbreviated name from "MMM".
                if (!Global.CustomerIncluded)
                {
                    strpath = Path.Combine(folderPath, Regex.Replace
                            ("TEMP" + cleanText + HQID + DateTime.Now.Day + DateTime.Now.ToString("MMM") + DateTime.Now.Year + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second, " ", "") + "EC" +
                            ".bak");
                }
                else
                {
                    strpath = Path.Combine(folderPath, Regex.Replace
                    ("TEMP" + cleanText + HQID + DateTime.Now.Day + DateTime.Now.ToString("MMM") + DateTime.Now.Year + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second, " ", "") + "IC" +
                    ".bak");
                }
                // Only used to read DataSource from the application connection string; it is never
                // opened.
                SqlConnection sqlcon = new SqlConnection(Global.ApplicationSession.Database.ConnectionString);
                SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
                // Credentials are copied from the application connection string and
                // IntegratedSecurity is forced off, so the copy is reached with the same SQL login
                // on the same server.
                SqlConnectionStringBuilder sb1 = new SqlConnectionStringBuilder(Global.ApplicationSession.Database.ConnectionString);
                sb.DataSource = sqlcon.DataSource;
                sb.InitialCatalog = TempDBName;
                sb.IntegratedSecurity = false;
                sb.UserID = sb1.UserID;
                sb.Password = sb1.Password;
                using (var dbconnection = new SqlConnection(sb.ToString()))
                {
                    dbconnection.Open();
                    try
                    {

                        // Global.BackUpDatabase returning "-1" is taken as success here, as in
                        // Process.
                        if (Global.BackUpDatabase(dbconnection, strpath)
                            == "-1")
                        {
                            MessageBox.Show("The database has been backup successfully at path " + strpath
                                    , Application.ProductName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            this.lblStatus.Text = "The Template backup has been taken successfully at the path " + strpath;
                            this.lblStatus.Visible = true;
                            this.lblStatus.Height = 70;
                            this.lblStatus.Visible = true;
                            this.cmdFinish.Visible = true;
                            this.cmdFinish.Enabled = true;
                            Global.IsSuccess = true;
                        }
                        else
                        {
                            this.lblStatus.Height = 70;
                            this.lblStatus.Text = "Please select another path to take Template backup.";
                            this.lblStatus.Visible = true;
                            this.btnCancel.Visible = true;
                            this.btnCancel.Enabled = true;
                        }
                    }
                    catch (Exception dbex)
                    {
                        this.lblStatus.Height = 70;
                        // An error containing "Cannot open backup" is replaced by a prompt to
                        // choose another folder; other messages are shown as they are.
                        this.lblStatus.Text = dbex.Message.Contains("Cannot open backup") ? "Please select another path to take Template backup." : dbex.Message;
                        this.lblStatus.Visible = true;
                        this.btnCancel.Visible = true;
                        this.btnCancel.Enabled = true;
                    }
                }
                // Runs after the backup whether it succeeded or failed, so the template copy
                // restored by Process is dropped in both cases; a drop failure is shown in
                // lblStatus.
                using (var connection = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
                {
                    connection.Open();
                    try
                    {
                        if (Global.CheckDatabaseExists(connection, TempDBName))
                        {
                            Global.DropDatabase(connection, TempDBName);
                        }
                        
                    }
                    catch (Exception dbex)
                    {
                        this.lblStatus.Height = 70;
                        this.lblStatus.Text = "Template backup." + ":" + dbex.Message;
                        this.lblStatus.Visible = true;
                        this.btnCancel.Visible = true;
                        this.btnCancel.Enabled = true;
                        return;
                    }
                }


               

            }


        }
        /// <summary>
        /// Every call first resets the controls to a baseline (Cancel enabled, Finish, Next and
        /// Back disabled, both panels hidden) and then turns on what the given step needs; a step
        /// outside 0 to 3 leaves only that baseline.
        /// </summary>
        private void ManageStep(int step)
        {
            btnCancel.Enabled = true;
            cmdFinish.Enabled = false;
            cmdNext.Enabled = false;
            cmdBack.Enabled = false;
            pnlCustDetails.Visible = false;
            pnlStoreDetails.Visible = false;
            switch (step)
            {
                case 0:
                    // rdbkpdb is hidden and starts unchecked, so Next is normally off until a
                    // checkbox handler enables it.
                    this.cmdNext.Enabled = this.rdbkpdb.Checked;
                    pnlCustDetails.Location = new Point(11, 7);
                    pnlCustDetails.Visible = true;
                    cmdBack.Enabled = false;
                    pictureBox1.Image = Properties.Resource1.diagnostic_template_database_1_copy;
                    pictureBox1.Refresh();
                    this.Refresh();
                    break;
                case 1:
                    // The folder panel is moved to the first panel's place, since its designer
                    // position lies outside the resized form.
                    pnlStoreDetails.Location = new Point(11, 7);
                    pnlStoreDetails.Visible = true;
                    cmdBack.Enabled = true;
                    cmdFinish.Enabled = false;
                    cmdNext.Enabled = true;
                    btnCancel.Enabled = true;
                    pictureBox1.Image = Properties.Resource1.diagnostic_template_database_1_copy;
                    this.lblStatus.Visible = true;
                    this.lblStatus.Width = 45;
                    this.lblStatus.Text = "Where:";
                    this.label1.Visible = true;
                    this.txtEditorbtn.Visible = true;
                    this.cmdNext.Visible = true;
                    this.cmdNext.Enabled = true;
                    btnCancel.Visible = true;
                    btnCancel.Enabled = true;
                    // The second image marks the template option.
                    if (SelectOption==1)
                            pictureBox1.Image = Properties.Resource1.diagnostic_template_database_2_copy;

                    pictureBox1.Refresh();
                    this.Refresh();
                    break;
                case 2:
                    pnlStoreDetails.Location = new Point(11, 7);
                    pnlStoreDetails.Visible = true;
                    pictureBox1.Image = Properties.Resource1.diagnostic_template_database_1_copy;
                    // The empty case only warns, and CmdNext_Click then moves the counter back to
                    // 1. With a folder, the picker controls and the Next, Finish and Cancel
                    // buttons are hidden while Process runs.
                    if (string.IsNullOrEmpty(txtEditorbtn.Text))
                    {
                        MessageBox.Show("Please select path to backup the database", Application.ProductName,
                        MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                        this.cmdFinish.Visible = true;
                        this.cmdFinish.Enabled = false;
                        this.cmdNext.Visible = true;
                        this.cmdNext.Enabled = true;
                        this.btnCancel.Visible = true;
                    }
                    else
                    {
                        this.lblStatus.Width = 230;
                        this.lblStatus.Text = "Please wait...";
                        this.txtEditorbtn.Visible = false;
                        this.label1.Visible = false;
                        this.cmdFinish.Visible = false;
                        this.cmdNext.Visible = false;
                        btnCancel.Visible = false;
                    }
                    if (SelectOption == 1)
                        pictureBox1.Image = Properties.Resource1.diagnostic_template_database_2_copy;
                    pictureBox1.Refresh();
                    this.Refresh(); break;
                // Shows the folder picker again for the template option and only swaps the image
                // for the diagnostic option.
                case 3:
                    pnlStoreDetails.Location = new Point(11, 7);
                    pnlStoreDetails.Visible = true;

                    btnCancel.Visible = true;
                    btnCancel.Enabled = true;
                    this.lblStatus.Text = "Please wait...";
                    if (SelectOption == 0)
                        pictureBox1.Image = Properties.Resource1.diagnostic_template_database_1_copy;
                    else
                    {
                        this.lblStatus.Visible = true;
                        this.lblStatus.Width = 45;
                        this.lblStatus.Text = "Where:";
                        this.label1.Visible = true;
                        this.txtEditorbtn.Visible = true;
                        this.cmdNext.Visible = true;
                        this.cmdNext.Enabled = true;
                        btnCancel.Visible = true;
                        btnCancel.Enabled = true;
                        pictureBox1.Image = Properties.Resource1.diagnostic_template_database_2_copy;
                    }
                    pictureBox1.Refresh();
                    this.Refresh();
                    break;
            }
        }
        private void cmdFinish_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Keeps ASCII digits, ASCII letters, '.' and '_' in their order and drops everything else,
        /// including accented letters and spaces; an empty string gives an empty result and a null
        /// string throws.
        /// </summary>
        public static string RemoveSpecialCharacters(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str.Where(c => (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_'))
            {
                sb.Append(c);
            }
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Runs synchronously on the UI thread with the wait cursor showing. Both branches back up
        /// the live database to a scratch file, restore it under a time-stamped name, drop
        /// diagnostic tables and insert a store record. The diagnostic branch then writes strpath
        /// and drops the copy, while the template branch leaves the copy for CmdNext_Click. On
        /// failure it sets _currentStep to 0 and leaves Cancel enabled.
        /// </summary>
        private void Process()
        {
            this.Cursor = Cursors.WaitCursor;
            StoreDetails bak = new StoreDetails();
            // Loads _dorSkey and HQID, which both branches and the names below need.
            LoadStoreDetails();
            string name = "";
            string cleanText = RemoveSpecialCharacters(_dorSkey.Name);
            // Built from the cleaned store name, HQID and the day, month, year, hour, minute and
            // second, each read from DateTime.Now separately.
            strpath = Path.Combine(folderPath, "DIAG" + cleanText + HQID + DateTime.Now.Day + DateTime.Now.ToString("MMM") + DateTime.Now.Year + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second + ".bak");
            name = "DIAG" + cleanText + HQID + DateTime.Now.Day + DateTime.Now.ToString("MMM") + DateTime.Now.Year + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
            Random random = new Random();
            // Five picks, each from the 36 upper-case letters and digits.
            strRandom = new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 5).Select(s => s[random.Next(s.Length)]).ToArray());
            bool issuccess = true;
            // Reset here so a diagnostic run does not carry over an earlier template run's choice;
            // the template branch sets it again.
            Global.CustomerIncluded = false;
            if (SelectOption == 0)
            {
                using (var connection = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
                {
                    connection.Open();
                    try
                    {
                        // This local hides the folderPath field. The scratch copy goes under
                        // CommonApplicationData\SelneRia, and only the final backup at strpath
                        // uses the chosen folder.
                        var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "DIAGTEST" + strRandom + ".bak");
                        var backup = Global.BackUpDatabase(connection, folderPath);
                        // SQL Server identifiers are limited to 128 characters; a longer name is
                        // cut to 127.
                        if (name.Length > 128)
                        {
                            name = name.Substring(0, 127);
                        }
                        // A leftover database with the same name is dropped so RestoreDB can
                        // create it fresh.
                        if (Global.CheckDatabaseExists(connection, name))
                        {
                            Global.DropDatabase(connection, name);
                        }
                        Global.RestoreDB(folderPath, Global.ApplicationSession.Database.ConnectionString, name);
                        var sb = new SqlConnectionStringBuilder();
                        var sb1 = new SqlConnectionStringBuilder(Global.ApplicationSession.Database.ConnectionString);
                        sb.DataSource = connection.DataSource;
                        serverName = connection.DataSource;
                        sb.InitialCatalog = name;
                        // Same login as the application connection, with IntegratedSecurity off,
                        // pointed at the restored copy.
                        sb.IntegratedSecurity = false;
                        sb.UserID = sb1.UserID;
                        sb.Password = sb1.Password;
                        string finalBackup = null;
                        Exception failure = null;
                        using (var dbConnection = new SqlConnection(sb.ToString()))
                        {
                            dbConnection.Open();
                            try
                            {
                                // A failure while dropping tables or inserting store details is
                                // passed to the outer handler once the copy is dropped, and the
                                // copy is not backed up to strpath.
                                Global.DropTableForDiagnosticsBackup(dbConnection);
                                SqlTransaction sqlTransaction = null;
                                sqlTransaction = dbConnection.BeginTransaction();
                                // The store name gets a DIAG- prefix in the diagnostic copy.
                                bak.name = "DIAG-" + _dorSkey.Name;
                                bak.address = _dorSkey.Street;
                                bak.address2 = _dorSkey.Address;
                                bak.city = _dorSkey.City;
                                bak.state = _dorSkey.State;
                                bak.postal_code = _dorSkey.Zip;
                                bak.phone = _dorSkey.Phone;
                                bak.fax = _dorSkey.Fax;
                                bak.email = _dorSkey.Email;
                                bak.country = _dorSkey.Country;
                                // Service mode writes the store row with InsertStoreDetails, any
                                // other mode with InsertHQStoreDetails; both run inside the
                                // transaction committed just below.
                                if (Global.AppMode == EnumApplicationMode.Service)
                                {
                                    Global.ApplicationSession.Command.InsertStoreDetails(sqlTransaction, bak);
                                }
                                else
                                {
                                    Global.ApplicationSession.Command.InsertHQStoreDetails(sqlTransaction, bak);
                                }
                                sqlTransaction.Commit();
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                            }
                            // The final backup to the chosen folder happens only when dropping
                            // tables and inserting the store row both succeeded.
                            if (failure == null)
                                finalBackup = Global.BackUpDatabase(dbConnection, strpath);
                        }
                        // The restored copy is dropped after its connection closes, on success and
                        // on failure alike, before a stored failure is rethrown.
                        if (Global.CheckDatabaseExists(connection, name))
                        {
                            Global.DropDatabase(connection, name);
                        }
                        if (failure != null)
                            throw failure;
                        // Success needs both the scratch backup and the final backup to return
                        // "-1"; otherwise the user is told to pick another folder and the wizard
                        // counter goes back to 0.
                        if (backup == "-1" && finalBackup == "-1")
                        {
                            Global.IsSuccess = true;
                        }
                        else
                        {
                            this.lblStatus.Height = 70;
                            this.lblStatus.Text = "Please select another path to take diagnostics backup.";
                            issuccess = false;
                            this.btnCancel.Visible = true;
                            this.btnCancel.Enabled = true;
                            this._currentStep = 0;
                        }
                    }
                    catch (Exception dbex)
                    {
                        this.lblStatus.Height = 70;
                        this.lblStatus.Text = dbex.Message.Contains("Cannot open backup") ? 
                        "Please select another path to take diagnostics backup." : dbex.Message;
                        issuccess = false;
                        this.btnCancel.Visible = true;
                        this.btnCancel.Enabled = true;
                        this._currentStep = 0;
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            if (SelectOption == 1)//EmptyCustomer
            {
                // Name of the template copy; hyphens are removed from it below before it is used
                // as the database name.
                string uniqueName = "TEMP" + cleanText + HQID + DateTime.Now.Day + DateTime.Now.ToString("MMM") + DateTime.Now.Year + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                using (var connection = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
                {
                    connection.Open();
                    try
                    {
                        // Unlike the diagnostic branch, the scratch path goes into the strpath
                        // field; CmdNext_Click overwrites it with the final template path
                        // afterwards.
                        strpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "TEMPTEST" + strRandom + ".bak");
                        var backup = Global.BackUpDatabase(connection, strpath);
                        if (name.Length > 128)
                        {
                            name = name.Substring(0, 127);
                        }
                        Global.RestoreDB(strpath, Global.ApplicationSession.Database.ConnectionString, Regex.Replace(uniqueName, "-", ""));
                        var sb = new SqlConnectionStringBuilder();
                        var sb1 = new SqlConnectionStringBuilder(Global.ApplicationSession.Database.ConnectionString);
                        sb.DataSource = connection.DataSource;
                        sb.InitialCatalog = Regex.Replace(uniqueName, "-", "");
                        sb.IntegratedSecurity = false;
                        sb.UserID = sb1.UserID;
                        sb.Password = sb1.Password;

                        serverName = connection.DataSource;
                        // Kept so CmdNext_Click can connect to this copy, back it up and then drop
                        // it.
                        TempDBName = sb.InitialCatalog;
                        using (var dbConnection = new SqlConnection(sb.ToString()))
                        {
                            dbConnection.Open();
                            Global.DropTableForDiagnosticsBackup(dbConnection);
                            // Selected tables are emptied before the user is asked about customer
                            // data; the answer decides only whether the customer tables are
                            // cleared as well.
                            Global.ClearSelectedTablesData(dbConnection);
                            if (MessageBox.Show("Do you want to delete customer data?", Application.ProductName,
                        MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Global.ClearCustomerTables(dbConnection);
                                // CustomerIncluded tells CmdNext_Click whether to end the file
                                // name with EC or IC.
                                Global.CustomerIncluded = false;
                            }
                            else
                            {
                                Global.CustomerIncluded = true;
                            }
                            SqlTransaction sqlTransaction = null;
                            sqlTransaction = dbConnection.BeginTransaction();
                            // The store name is TEMP plus the unpadded time parts rather than the
                            // real store name; address and contact fields still come from
                            // _dorSkey.
                            bak.name = "TEMP" + DateTime.Now.Day + DateTime.Now.ToString("MMM") + DateTime.Now.Year + DateTime.Now.Hour + DateTime.Now.Minute + DateTime.Now.Second;
                            bak.address = _dorSkey.Street;
                            bak.address2 = _dorSkey.Address;
                            bak.city = _dorSkey.City;
                            bak.state = _dorSkey.State;
                            bak.postal_code = _dorSkey.Zip;
                            bak.phone = _dorSkey.Phone;
                            bak.fax = _dorSkey.Fax;
                            bak.email = _dorSkey.Email;
                            bak.country = _dorSkey.Country;
                            if (Global.AppMode == EnumApplicationMode.Service)
                            {
                                Global.ApplicationSession.Command.InsertStoreDetails(sqlTransaction, bak);
                            }
                            else
                            {
                                Global.ApplicationSession.Command.InsertHQStoreDetails(sqlTransaction, bak);
                            }
                            sqlTransaction.Commit();

                        }
                    }

                    catch (Exception ex)
                    {
                        // Template failures appear in a message box rather than in lblStatus.
                        MessageBox.Show(ex.Message, Application.ProductName,
                                MessageBoxButtons.OK,
                                      MessageBoxIcon.Error);
                        issuccess = false;
                        this.btnCancel.Visible = true;
                        this.btnCancel.Enabled = true;
                        this._currentStep = 0;
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
            this.Cursor = Cursors.Default;
            // For the template option only Finish is enabled here; the status text with the path
            // is set later by CmdNext_Click once the final backup is written.
            if (issuccess == true)
            {
                if (SelectOption == 1)
                {
                    Global.IsSuccess = true;
                    this.cmdFinish.Enabled = true;
                    this.cmdNext.Visible = false;
                    this.btnCancel.Visible = false;
                }
                else
                {
                    // Shows the final diagnostic path and swaps Next and Cancel for an enabled
                    // Finish.
                    this.lblStatus.Text = "The diagnostics backup has been done successfully at path " + strpath ?? "";
                    this.lblStatus.Height = 70;
                    Global.IsSuccess = true;
                    this.cmdFinish.Enabled = true;
                    this.cmdFinish.Visible = true;
                    this.cmdNext.Visible = false;
                    this.btnCancel.Visible = false;

                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// KeyPreview is set in the designer, so Escape closes the form even when a child control
        /// has focus.
        /// </summary>
        private void frmCustomerRegDetails_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void ultraLabel9_Click(object sender, EventArgs e)
        {

        }

        private void frmDatabaseWizard_Load(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Handler of a hidden radio button; checking it clears rdtempdb and selects the diagnostic
        /// option.
        /// </summary>
        private void rdbkpdb_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbkpdb.Checked)
            {
                rdtempdb.Checked = false;
                cmdNext.Enabled = rdbkpdb.Checked;
                SelectOption = 0;
                this.Text = "Diagnostic Backup";

            }
        }
        private void ultraProgressBar1_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the source connection, runs its stored procedure "myproc" and streams the rows
        /// with SqlBulkCopy into "SomeTable" on the destination connection string. Returns true
        /// whenever no exception escapes.
        /// </summary>
        private bool Copytable(string strcnSource, string strDestination)
        {
            using (var sql_cnn = new SqlConnection(strcnSource))
            {
                using (var sql_cmd = sql_cnn.CreateCommand())
                {
                    using (var sbc = new SqlBulkCopy(strDestination))
                    {
                        sbc.DestinationTableName = "SomeTable";
                        sql_cmd.CommandText = "myproc";
                        sql_cmd.CommandType = CommandType.StoredProcedure;

                        sql_cnn.Open();

                        using (var dr = sql_cmd.ExecuteReader())
                        {
                            sbc.WriteToServer(dr);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a .bak path under CommonApplicationData\SelneRia from the store name, address and
        /// today's date, removes every colon, slash and space from the whole path string, and
        /// passes it to Global.BackUpDatabase. Returns true whatever the backup result.
        /// </summary>
        private bool CreateBlankDatabase(string strcn)
        {
            using (var connection = new SqlConnection(strcn))
            {
                var backup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", "Diagnostics" + _dorSkey.Name + _dorSkey.Address + DateTime.Now.Date + ".bak");

                char[] chars = new char[] { ':', '/', ' ' };
                backup = backup.Replace(":", "").Replace("/", "").Replace(" ", "");
                var Isbackup = Global.BackUpDatabase(connection, backup) == "-1";
                connection.Open();

            }
            return true;
        }

        /// <summary>
        /// Hidden radio: checking it clears rdbkpdb and selects the template option; if rdbkpdb is
        /// still checked, Next stays enabled for it.
        /// </summary>
        private void rdtempdb_CheckedChanged(object sender, EventArgs e)
        {
            if (rdtempdb.Checked)
            {
                rdbkpdb.Checked = false;
                cmdNext.Enabled = rdtempdb.Checked;
                SelectOption = 1;
            }
            if (rdbkpdb.Checked)
            {
                rdbkpdb.Checked = true;
                cmdNext.Enabled = rdbkpdb.Checked;
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The two checkboxes act like radio buttons that also allow none: checking this one clears
        /// chkTempDb, which re-enters that box's handler. With neither box checked, Next is
        /// disabled.
        /// </summary>
        private void chkDiagBKP_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDiagBKP.Checked)
            {
                // Unchecking chkTempDb runs its handler, whose chkDiagBKP branch sets the title
                // and Next again, so both paths end in the Diagnostic Backup state.
                chkTempDb.Checked = false;
                cmdNext.Enabled = chkDiagBKP.Checked;
                SelectOption = 0;
                this.Text = "Diagnostic Backup";
            }
            else
            {
                if (!chkTempDb.Checked && !chkDiagBKP.Checked)
                    cmdNext.Enabled = false;
            }

        }

        /// <summary>
        /// Handler for chkTempDb. Checking it clears chkDiagBKP, whose handler then finds chkTempDb
        /// checked and leaves Next enabled.
        /// </summary>
        private void ultraCheckEditor2_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTempDb.Checked)
            {
                chkDiagBKP.Checked = false;
                cmdNext.Enabled = chkTempDb.Checked;
                SelectOption = 1;
                this.Text = "Template Backup";
            }
            else if (chkDiagBKP.Checked)
            {
                // Reached when chkDiagBKP has just cleared this box; the assignment keeps
                // chkDiagBKP checked and the title returns to Diagnostic Backup.
                chkDiagBKP.Checked = true;
                cmdNext.Enabled = chkDiagBKP.Checked;
                this.Text = "Diagnostic Backup";
            }
            else
            {
                if (!chkTempDb.Checked && !chkDiagBKP.Checked)
                    cmdNext.Enabled = false;
            }
        }

        private void cmdNext_Click_1(object sender, EventArgs e)
        {

        }

        private void txtEditorbtn_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            // Cancelling the dialog leaves the current text and folderPath unchanged.
            using (var fbd = new FolderBrowserDialog())
            {
                DialogResult result = fbd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // folderPath is also taken from txtEditorbtn at step 2, so text typed into it
                    // is used as the folder.
                    folderPath = fbd.SelectedPath;
                    txtEditorbtn.Text = folderPath;

                }
            }
        }
    }
}
