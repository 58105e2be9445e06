/*
 * Shows and edits the database connection settings of an application configuration in a fixed
 * dialog. LoadForm takes an existing connection string apart into the server, database,
 * authentication, user, password and timeout fields, and keeps the original server and catalog.
 * ReadForm and every check rebuild a connection string from the current fields through
 * GetConnectionString. Save And Close on the ribbon runs saveRecord, which checks the details
 * quietly and sets IsDbConnectionFailed and DialogResult. The tool handler then compares the
 * fields with the kept originals and ends the application if either changed, so LoadForm has to
 * run before saving for that comparison to happen.
 */
using MELDADEX.APP.Admin.Core;
using MELDADEX.APP.DB;
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Infragistics.Win.UltraWinToolbars;
using CYVANO.MultiLicensingManager.ViewModels;
using CYVANO.MultiLicensingManager.Helper;
using MELDADEX.APP.Forms.Common;

namespace CYVANO.MultiLicensingManager.Forms
{
    internal partial class frmSetup : Form
    {
        /// <summary>
        /// The radio-button handlers are attached after InitializeComponent because the controls
        /// only exist once it has run; the designer wires the Test button, the ribbon tools and
        /// FormClosing itself.
        /// </summary>
        public frmSetup()
        {
            InitializeComponent();
            this.ultraToolbarsManager1.CreationFilter = new HideFileMenuCreationFilter();
            optWinAuth.CheckedChanged += optWinAuth_CheckedChanged;
            optSqlAuth.CheckedChanged += OptSqlAuth_CheckedChanged;
        }

        private void ultraToolbarsManager1_BeforeToolActivate(object sender, Infragistics.Win.UltraWinToolbars.CancelableToolEventArgs e)
        {

        }

        /// <summary>
        /// This fires both when the option is checked and when it is unchecked, so it can only ever
        /// enable cmdSecurrity. The designer leaves that button invisible, so enabling it alone
        /// does not show it.
        /// </summary>
        private void OptSqlAuth_CheckedChanged(object sender, EventArgs e)
        {
            cmdSecurrity.Enabled = true;

        }
        private void optWinAuth_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons sit in the same group box, so checking one clears the other. This
            // single handler therefore covers both directions: Windows authentication disables the
            // user, password and timeout fields, and SQL authentication enables them again.
            txtUser.Enabled = txtPassword.Enabled = txtTimeOutConn.Enabled = ! optWinAuth.Checked;
        }

        private void EnableTabs()
        {
            // Only the Connect value changes anything: it renames the first tab, selects it and
            // hides the tabs at indexes 1 through 9. Any other TabParam leaves the tabs as the
            // designer built them.
            if(TabParam == rrConnectConfigureParam.Connect)
            {
                ultraTab.Tabs[0].Enabled = true;
                ultraTab.Tabs[0].Selected = true;
                ultraTab.Tabs[0].Text = "Connect";
                ultraTab.Tabs[1].Visible = false;
                ultraTab.Tabs[2].Visible = false;
                ultraTab.Tabs[3].Visible = false;
                ultraTab.Tabs[4].Visible = false;
                ultraTab.Tabs[5].Visible = false;
                ultraTab.Tabs[6].Visible = false;
                ultraTab.Tabs[7].Visible = false;
                ultraTab.Tabs[8].Visible = false;
                ultraTab.Tabs[9].Visible = false;
            }
        }

        /// <summary>
        /// LoadForm reads this through EnableTabs, so set it before calling LoadForm.
        /// </summary>
        public rrConnectConfigureParam TabParam { get; set; }

        public void LoadForm(rrappConfiguration rrappconf)
        {
            try
            {
                _db = rrappconf.Database;
                var grpDatabase = new RibbonGroup("MASK", "Mask");


                EnableTabs();

                string pictsPath = string.Empty;
                // Add reports path
                string reportsPath = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Reports");

                
                // connection string
                if (rrappconf.Enabled(rrappConfigurationType.Database))
                {
                    optWinAuth.Enabled = true;
                    // The builder throws on a malformed stored connection string, and the catch
                    // below reports it. Fields filled before the failure keep their new values.
                    if (rrappconf.Database.IsDefined)
                    {
                        var connStrBuilder = new SqlConnectionStringBuilder(rrappconf.Database.ConnectionString);
                        txtDbServer.Text = connStrBuilder.DataSource;
                        txtDatabase.Text = connStrBuilder.InitialCatalog;
                        // These originals are compared with the edited fields after Save And Close
                        // to detect a switch of server or database.
                        _DataSource = connStrBuilder.DataSource;
                        _InitialCatalog = connStrBuilder.InitialCatalog;

                        // optWinAuth.Enabled was set to true just above, so the choice depends
                        // only on IntegratedSecurity. Checking the option fires the handler that
                        // disables the SQL credential fields.
                        if (optWinAuth.Enabled && connStrBuilder.IntegratedSecurity)
                            optWinAuth.Checked = true;
                        else
                        {
                            optSqlAuth.Checked = true;
                            optSqlAuth.Enabled = true;
                            txtUser.Text = connStrBuilder.UserID;
                            txtPassword.Text = connStrBuilder.Password;
                            // The builder reports its default of 15 seconds when the stored string
                            // names no timeout, so the field then shows "15".
                            txtTimeOutConn.Text = Convert.ToString(connStrBuilder.ConnectTimeout);
                        }
                    }
                    else
                    {
                        // With no stored connection, the form starts on Windows authentication,
                        // because the option was enabled just above.
                        if (optWinAuth.Enabled)
                            optWinAuth.Checked = true;
                        else
                            optSqlAuth.Checked = true;
                    }
                }
            }
            catch (Exception e)
            {
                Dialog.HandleError(e.Message);
            }
        }

        /// <summary>
        /// When the fields are incomplete, the connection string written here is null, while Server
        /// and Name still take the raw text.
        /// </summary>
        public void ReadForm(rrappConfiguration rrappconf)
        {
            if (rrappconf.Enabled(rrappConfigurationType.Database))
            {
                rrappconf.Database.Server =  txtDbServer.Text;
                rrappconf.Database.Name = txtDatabase.Text;
                rrappconf.Database.ConnectionString = (GetConnectionString());
            }

   
        }

        /// <summary>
        /// Returns null unless both server and database are filled in, and under SQL authentication
        /// a user name as well; the password may be empty. For database "Shop", the application
        /// name becomes "RMHADM_Shop".
        /// </summary>
        private string GetConnectionString()
        {
            var csb = new SqlConnectionStringBuilder();
            csb.DataSource = txtDbServer.Text;
            csb.InitialCatalog = txtDatabase.Text;
            csb.ApplicationName = "RMHADM_" + txtDatabase.Text;
            var valid = !string.IsNullOrEmpty(csb.DataSource) && !string.IsNullOrEmpty(csb.InitialCatalog);

            csb.IntegratedSecurity = optWinAuth.Checked;
            if (!csb.IntegratedSecurity)
            {
                csb.UserID = txtUser.Text;
                csb.Password = txtPassword.Text;
                // An empty field gives 0, which SqlClient treats as waiting without limit.
                // Non-numeric text makes Convert.ToInt32 throw a FormatException, which the
                // callers' general catch reports.
                csb.ConnectTimeout  = string.IsNullOrEmpty(txtTimeOutConn.Text) ? 0 : Convert.ToInt32(txtTimeOutConn.Text);
                if (string.IsNullOrEmpty(csb.UserID))
                    valid = false;
            }

            return (!valid) ? null : (csb.ConnectionString);
        }

        /// <summary>
        /// Unlike optWinAuth_CheckedChanged, this toggles only the user and password fields and
        /// leaves the timeout field alone.
        /// </summary>
        private void optAuthMode_CheckedChanged(object sender, EventArgs e)
        {
            if (optWinAuth.Checked)
            {
                txtUser.Enabled = false;
                txtPassword.Enabled = false;
            }
            else
            {
                txtUser.Enabled = true;
                txtPassword.Enabled = true;
            }
        }

        private void cmdTest_Click(object sender, EventArgs e)
        {
            try
            {
                // A SqlException is reported as a credential problem whatever its real cause; any
                // other exception shows its own message.
                Helper.Helper.TestConnection((GetConnectionString()));
                System.Windows.Forms.MessageBox.Show("Database successfully connected.", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            catch (SqlException)
            {
                Dialog.HandleError("Invalid User Name or Password!");
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }

        }
        public static string GetApplicationPath()
        {
            // For an entry assembly at C:\App\App.exe, this gives C:\App\App.exe\Pictures;
            // removing "App.exe\" then leaves C:\App\Pictures.
            var path =  System.IO.Path.Combine(Assembly.GetEntryAssembly().Location,"Pictures");
            string exeName = Assembly.GetEntryAssembly().GetName().Name + ".exe\\";
            return path.Replace(exeName,"");
        }
        public string FileDialog(string filterString, string path, string Title)
        {
            try
            {
                //Create an instance of the OpenFileDialog.
                var FileDialog = new OpenFileDialog();

                //Set the title
                if (!String.IsNullOrEmpty(Title))
                    FileDialog.Title = Title;
                else
                    FileDialog.Title = "Open";

                //Set the filter string.
                FileDialog.Filter = filterString;
                    // FilterIndex is 1-based, so the second entry of filterString is preselected,
                    // and the filter string has to contain at least two entries.
                    FileDialog.FilterIndex = 2;
                    FileDialog.InitialDirectory = Path.GetDirectoryName(path);
                    // The dialog opens in the folder of the given path with its file name, minus
                    // the extension, prefilled. Cancel or an error returns an empty string.
                    FileDialog.FileName = Path.GetFileNameWithoutExtension(path);

                //Show the file dialog.
                if (FileDialog.ShowDialog() == DialogResult.OK)
                    return FileDialog.FileName;
                else
                    return "";
            }
            catch (Exception e)
            {
                Dialog.HandleError((e.Message));
                return "";
            }

        }
        public bool FileBrowser(System.Windows.Forms.Label label, string txtBox)
        {
            try
            {
                //Setup description with label text
                folderBrowser.Description = label.Text;

                //Set path for browser
                folderBrowser.SelectedPath = txtBox;

                // Only OK or not is returned; the chosen folder stays in
                // folderBrowser.SelectedPath, and txtBox only sets the starting folder.
                if (folderBrowser.ShowDialog() == DialogResult.OK)
                    return true;
                else
                    return false;
            }
            catch (Exception e)
            {
                Dialog.HandleError((e.Message));
                return false;
            }

        }

        private void btnTestDbConnection_Click(object sender, EventArgs e)
        {

        }

        private void cmdTest1_Click(object sender, EventArgs e)
        {
            // This runs the check without silent, so the success message is shown as well.
            CheckDBDetails();
        }
        /// <summary>
        /// The steps run in order: role membership first, then the quiet early return, then a live
        /// connection, then the database content check. silent only suppresses the success message;
        /// failure messages still appear. When silent and the fields are incomplete, the method
        /// reports success once role membership passes, so saving is not blocked.
        /// </summary>
        private bool CheckDBDetails(bool silent = false)
        {
            try
            {
                var conn = GetConnectionString();
                if(!Helper.Helper.ValidateRoleMember(conn))
                {
                    return false;
                }
                else
                {
                    if (silent && string.IsNullOrEmpty(conn))
                        return true;

                    Helper.Helper.TestConnection(conn);
                    if (!Helper.Helper.CheckDatabase(conn))
                    {
                        var mssg = "Connection to the database is made but the database appears to be blank or not a valid MELDADEX Store Manager database.";
                        System.Windows.Forms.MessageBox.Show(mssg, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    else
                    {
                        if(!silent)
                            System.Windows.Forms.MessageBox.Show("Database successfully connected.", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);

                    }
                }
                return true;
            }
            catch (System.InvalidOperationException)
            {
                System.Windows.Forms.MessageBox.Show("Invalid database connection details! ", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                System.Windows.Forms.MessageBox.Show("Could not make connection to Database! Check database connection details or Connection to database SQL server!", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Checks role membership only. Unlike CheckDBDetails, it stays quiet on a SqlException and
        /// never opens a test connection.
        /// </summary>
        private bool CheckConnection(bool silent = false)
        {
            try
            {
                if (!Helper.Helper.ValidateRoleMember(GetConnectionString()))
                {
                    return false;
                }

                return true;
            }
            catch (System.InvalidOperationException)
            {
                System.Windows.Forms.MessageBox.Show("Invalid database connection details! ", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                
                return false;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
                return false;
            }
        }
        private void saveRecord()
        {
            // Reset first, so a failure from an earlier click does not block a later successful
            // save.
            IsDbConnectionFailed = false;
            if (!CheckDBDetails(true))
            {
                IsDbConnectionFailed = true;
                // DialogResult stays unset here, so a modal dialog stays open for correction.
                return ;
            }

            if (!string.IsNullOrEmpty(GetConnectionString()))
            {
                _database = new SqlDatabase(GetConnectionString());

                // A database that holds an HQConfiguration table is rejected with a message, and
                // the dialog stays open.
                if (Helper.Helper.TableExists(_database.DefaultScope, "HQConfiguration"))
                {
                    MessageBox.Show("Hq is not supported.",Application.ProductName);
                    return;
                }
            }
            // Setting DialogResult on a modal form closes it and returns OK to the caller.
            this.DialogResult = DialogResult.OK;
        }
        private SqlDatabase _database;
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            // These keys match the designer's ButtonTool keys, so the ribbon and application-menu
            // buttons with the same key reach the same case.
            switch (e.Tool.Key)
            {
                case "Save And Close":

                    this.saveRecord();
                    if (!IsDbConnectionFailed)
                    {
                        // The comparison only runs when LoadForm recorded an original server and
                        // database. The trimmed text is compared, so an original "srv" and a typed
                        // "srv " count as unchanged.
                        if (!string.IsNullOrEmpty(_DataSource) && !string.IsNullOrEmpty(_InitialCatalog))
                        {
                            if (_DataSource != txtDbServer.Text.Trim() || _InitialCatalog != txtDatabase.Text.Trim())
                            {
                                MessageBox.Show("The database has been changed. The application is closing to take this effect, Please start the application again to continue.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                // Application.Exit closes all forms, and ExitThread then ends the
                                // message loop of the current thread.
                                Application.Exit();
                                Application.ExitThread();
                            }
                        }
                    }
                break;

                case "Exit":

                    // The FormClosing handler clears this again, so every way of closing the
                    // dialog leaves IsEnableSave false.
                    IsEnableSave = false;
                    this.Close();
                break;
            }
        }
        private void frmSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            IsEnableSave = false;
        }
        /// <summary>
        /// An empty value means LoadForm recorded no original, which turns off the restart prompt.
        /// </summary>
        private string _DataSource = string.Empty;
        private string _InitialCatalog = string.Empty;

        public string CurrentConfigurationFileName
        {
            get;
            private set;
        }

        public event Action<string> ConfigurationFileSavedAs;

        rrConfigDatabase _db;
        public bool IsdbInvalid ;
        /// <summary>
        /// Set by saveRecord when the quiet check fails; the Save And Close handler reads it to
        /// skip the change detection.
        /// </summary>
        public bool IsDbConnectionFailed;
        /// <summary>
        /// This starts true and becomes false once the dialog closes by any path.
        /// </summary>
        public bool IsEnableSave = true;
    }
}
