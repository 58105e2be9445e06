/*
 * Gathers a server, an authentication mode, a sign-in and a database into an AdminConfigDatabase.
 * It sets DialogResult to OK only after a live test of that connection and, for some actions, a
 * check of what kind of database it is. The action, given at construction or later through
 * LoadWithCustomAction, decides both which controls ApplyAction enables and which check Connect
 * runs. LoadForm fills the controls from a saved configuration, and ReadForm turns them back into
 * one. The database drop-down and Connect both build their connection through ReadForm, so they
 * test exactly what ReadForm returns.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Admin.UiControllers;
using MELDADEX.Central.Admin.UiControllers.AdminUi;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// The head office's connect dialog: a server, a sign-in and a database, checked before it
    /// closes with OK. Beside a plain connection it picks a store database to import, a store
    /// template database, or (no database) the server a new store database is made on, and then
    /// accepts only a database fit for that. The store programs' own connect dialog (052) works on
    /// their configuration file; this one on AdminConfigDatabase.
    /// </summary>
    public class frmConnect : Form
    {
        /// <summary>
        /// Decides which database check Connect applies and whether the database box can be used;
        /// ApplyAction must run after every change to it.
        /// </summary>
        private CustomActionConnectDB _action;
        /// <summary>
        /// Carried unchanged into every ReadForm result; only a saved value above zero replaces the
        /// default of 15.
        /// </summary>
        private int _timeout = 15;
        private UltraComboEditor comboServer;
        private UltraComboEditor comboDatabase;
        private RadioButton optWinAuth;
        private RadioButton optSqlAuth;
        private UltraTextEditor txtUser;
        private UltraTextEditor txtPassword;
        private UltraButton btnConnect;
        private UltraButton btnClose;

        public frmConnect() : this(CustomActionConnectDB.None)
        {
        }

        public frmConnect(CustomActionConnectDB action)
        {
            // The controls are built first because ApplyAction reads and writes the database
            // combo.
            InitializeComponent();
            _action = action;
            ApplyAction();
        }

        /// <summary>
        /// Makes the dialog pick for the action, starting from the given server.
        /// </summary>
        public void LoadWithCustomAction(CustomActionConnectDB action, string dataSource)
        {
            // The database text is cleared so that a name left from an earlier use is not checked
            // against the new action.
            _action = action;
            comboServer.Text = dataSource;
            comboDatabase.Text = string.Empty;
            ApplyAction();
        }

        public void LoadForm(AdminConfigDatabase database)
        {
            if (database == null) return;
            comboServer.Text = database.ServerName;
            comboDatabase.Text = database.DatabaseName;
            optWinAuth.Checked = database.IsWinAuth;
            optSqlAuth.Checked = !database.IsWinAuth;
            txtUser.Text = database.Username;
            txtPassword.Text = database.Password;
            // A timeout of zero or less is ignored, so the previous value stays.
            if (database.Timeout > 0) _timeout = database.Timeout;
        }

        /// <summary>
        /// The connection the dialog names; without a database, the server's master database.
        /// </summary>
        public void ReadForm(out AdminConfigDatabase database)
        {
            // Under Windows authentication the user and password are written as empty strings,
            // whatever the boxes hold. A blank database becomes master: for example, server S with
            // no database gives S and master.
            database = new AdminConfigDatabase
            {
                ServerName = comboServer.Text.Trim(),
                DatabaseName = string.IsNullOrWhiteSpace(comboDatabase.Text) ? "master" : comboDatabase.Text.Trim(),
                IsWinAuth = optWinAuth.Checked,
                IsSqlAuth = !optWinAuth.Checked,
                Username = optWinAuth.Checked ? string.Empty : txtUser.Text,
                Password = optWinAuth.Checked ? string.Empty : txtPassword.Text,
                Timeout = _timeout
            };
        }

        private void ApplyAction()
        {
            // A new store database is made on a server: the dialog names none.
            comboDatabase.Enabled = _action != CustomActionConnectDB.CreateNewDatabaseForServerAuthOnly;
            // Clearing the text makes ReadForm fall back to master, so the test connects to the
            // server alone.
            if (!comboDatabase.Enabled) comboDatabase.Text = string.Empty;
        }

        private void optWinAuth_CheckedChanged(object sender, EventArgs e)
        {
            txtUser.Enabled = txtPassword.Enabled = !optWinAuth.Checked;
        }

        private void comboServer_BeforeDropDown(object sender, CancelEventArgs e)
        {
            // The list is rebuilt on every drop-down, so servers that appear later are shown too.
            comboServer.Items.Clear();
            foreach (string server in MELDADEX.APP.DB.Helper.Servers()) comboServer.Items.Add(server);
        }

        private void comboDatabase_BeforeDropDown(object sender, CancelEventArgs e)
        {
            comboDatabase.Items.Clear();
            try
            {
                AdminConfigDatabase database;
                // Uses the values typed so far, so databases are listed with the user's own
                // credentials.
                ReadForm(out database);
                foreach (string name in MELDADEX.APP.DB.Helper.Databases(database.ConnectionString)) comboDatabase.Items.Add(name);
            }
            catch (Exception)
            {
                // Any exception while listing ends here and leaves the list empty.
                MessageBox.Show(AppResource.LBL_LOGIN_FAILED_FOR + " " + txtUser.Text + "'", CentralResource.RMHCENTRALADMINISTRATOR);
            }
        }

        /// <summary>
        /// Closes with OK once the server answers and the database suits the action; else says why
        /// and stays open.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            AdminConfigDatabase database;
            ReadForm(out database);
            if (string.IsNullOrEmpty(database.ServerName))
            {
                MessageBox.Show(AppResource.MSG_SERVER_BLANK, CentralResource.RMHCENTRALADMINISTRATOR);
                return;
            }
            // Only SQL, invalid-operation and argument errors are caught and reported; any other
            // exception passes on to the caller.
            try
            {
                using (new WaitCursor(this))
                {
                    DatabaseHelper.TestConnection(database.ConnectionString);
                }
            }
            catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException || ex is ArgumentException)
            {
                MessageBox.Show(string.Format(AppResource.MSG_NOT_CONNECT_TO_DB, database.Username), CentralResource.RMHCENTRALADMINISTRATOR);
                return;
            }

            // Plain connections and the new-database action pass with no further check. For
            // example, SelectImportDB with a database that fails CheckStoreDbConnection gets the
            // not-a-store message with that database's name.
            string refusal = null;
            if (_action == CustomActionConnectDB.SelectImportDB && !DatabaseHelper.CheckStoreDbConnection(database.ConnectionString))
                refusal = CentralResource.MSG_NOT_A_STORE_DATABASE;
            else if (_action == CustomActionConnectDB.ConnectStoreTemplateDatabase && !DatabaseHelper.CheckIfDbIsValidStoreTemplate(database.ConnectionString))
                refusal = CentralResource.MSG_NOT_A_STORE_TEMPLATE_DATABASE;
            if (refusal != null)
            {
                MessageBox.Show(string.Format(refusal, database.DatabaseName), CentralResource.RMHCENTRALADMINISTRATOR);
                return;
            }
            // Setting DialogResult on a modal form closes it with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// SQL authentication starts checked, so the user and password boxes begin enabled. Close
        /// carries Cancel, so Esc and the button both dismiss the dialog without OK.
        /// </summary>
        private void InitializeComponent()
        {
            comboServer = new UltraComboEditor { Left = 132, Top = 12, Width = 200 };
            optWinAuth = new RadioButton { Left = 132, Top = 40, Width = 200, Text = AppResource.RD_WIN_AUTH };
            optSqlAuth = new RadioButton { Left = 132, Top = 62, Width = 200, Text = AppResource.RD_SQL_AUTH, Checked = true };
            txtUser = new UltraTextEditor { Left = 150, Top = 88, Width = 182 };
            txtPassword = new UltraTextEditor { Left = 150, Top = 114, Width = 182, PasswordChar = '*' };
            comboDatabase = new UltraComboEditor { Left = 132, Top = 146, Width = 200 };
            btnConnect = new UltraButton { Left = 176, Top = 184, Width = 75, Text = AppResource.CMD_CONNECT };
            btnClose = new UltraButton { Left = 257, Top = 184, Width = 75, Text = AppResource.CMD_CLOSE, DialogResult = DialogResult.Cancel };
            comboServer.BeforeDropDown += comboServer_BeforeDropDown;
            comboDatabase.BeforeDropDown += comboDatabase_BeforeDropDown;
            optWinAuth.CheckedChanged += optWinAuth_CheckedChanged;
            btnConnect.Click += btnConnect_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Left = 12, Top = 15, Width = 110, Text = AppResource.COLLATION_SERVER_LBL + ":" },
                comboServer, optWinAuth, optSqlAuth,
                new Label { Left = 30, Top = 91, Width = 110, Text = AppResource.LBL_USER_NAME + ":" }, txtUser,
                new Label { Left = 30, Top = 117, Width = 110, Text = AppResource.COL_PASSWORD + ":" }, txtPassword,
                new Label { Left = 12, Top = 149, Width = 110, Text = AppResource.LBL_DATABASE + ":" }, comboDatabase,
                btnConnect, btnClose
            });
            AcceptButton = btnConnect;
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(348, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmConnect";
            Text = AppResource.LBL_CONNECT_TO_SERVER;
        }
    }
}
