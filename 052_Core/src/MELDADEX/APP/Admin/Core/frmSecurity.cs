/*
 * Runs a two-tab dialog that first connects to one SQL Server database and then changes a SQL
 * login's password over that connection. LoadForm fills the read-only server and database boxes,
 * selects SQL authentication and sets the tab state; the constructor does none of this. Connect
 * builds a connection string from the Connection tab, checks it, and keeps a SqlDatabase in the
 * store field. Whether store is null is the one piece of state EnabledObject reads to switch tabs,
 * the OK button and the Connect/Back caption. OK then runs the password change against store.
 */
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Admin.Core
{
    using System;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinTabControl;
    using MELDADEX.APP.Core;

    public class frmSecurity : System.Windows.Forms.Form

    {
        #region Constructors and Destructors

        public frmSecurity()
        {
            this.InitializeComponent();

            //Add command to ComboBox

            this.cmbAction.Items.Clear();

            // Clears the editor's text as well as its item list, so no stale value is left before
            // the single item is added.
            this.cmbAction.Clear();

            // The item's data value 0 is what Cmd_Run compares act against to pick ChangePassword.
            this.cmbAction.Items.Add(0, "Change Login Password");

            // The combo is hidden and read-only, so this selection fixes the action for the whole
            // life of the form.
            this.cmbAction.SelectedIndex = 0;

            //Caption form
            this.Text = AppResource.LBL_DATABASE + " " + AppResource.APP_Security;

            // Must run after InitializeComponent, because the labels, buttons and keyed tabs it
            // overwrites exist only from then on.
            this.ChangeCaptionForm();

        }

        private void ChangeCaptionForm()
        {
            //Connection tab
            lblDbServer.Text = AppResource.LBL_SERVER_NAME + ":";
            llblDatabase.Text = AppResource.LBL_DATABASE + ":";
            optWinAuth.Text = AppResource.RD_WIN_AUTH;
            optSqlAuth.Text = AppResource.RD_SQL_AUTH;
            lblUser.Text = AppResource.LBL_USER_NAME + ":";
            lblPassword.Text = AppResource.COL_PASSWORD + ":";
            lblAction.Text = AppResource.LBL_ACTION + ":";
            lblUserNumber.Text = AppResource.LBL_SMTP_USERNAME + ":";
            lblNewPassword.Text = AppResource.LBL_NEWPASSWORD + ":";
            lblTestPassword.Text = AppResource.LBL_CONFIRMPASSWORD + ":";

            // Tabs are found by the keys "CN" and "DB" assigned in InitializeComponent, so those
            // keys must stay in step.
            ultraTab.Tabs["CN"].Text = AppResource.LBL_CONN;
            ultraTab.Tabs["DB"].Text = AppResource.LBL_CHANGE_PASSWORD;

            cmdTest.Text = AppResource.CMD_TEST;
            // This is only the starting caption; EnabledObject swaps it between the Connect and
            // Back texts.
            cmdNav.Text = AppResource.TOOL_CONNECT;
            cmdRun.Text = AppResource.CMD_OK;
            cmdCancel.Text = AppResource.CMD_CLOSE;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Both radio buttons share optSqlAuth_CheckedChanged, and cmdCancel is both
        /// DialogResult.Cancel and the form's CancelButton, so Esc closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            UltraTab utAU = new UltraTab(true);
            UltraTab utLL = new UltraTab();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSecurity));
            ultraTabCn = new UltraTabPageControl();
            optSqlAuth = new RadioButton();
            optWinAuth = new RadioButton();
            cmdTest = new UltraButton();
            llblDatabase = new Label();
            txtDatabase = new UltraTextEditor();
            lblPassword = new Label();
            txtPassword = new UltraTextEditor();
            lblUser = new Label();
            txtUser = new UltraTextEditor();
            lblDbServer = new Label();
            txtDbServer = new UltraTextEditor();
            ultraTabDb = new UltraTabPageControl();
            this.lblTestPassword = new Label();
            txtTestPassword = new UltraTextEditor();
            this.lblNewPassword = new Label();
            txtNewPassword = new UltraTextEditor();
            this.lblUserNumber = new Label();
            txtLoginName = new UltraTextEditor();
            cmbAction = new UltraComboEditor();
            lblAction = new Label();
            ultraTab = new UltraTabControl();
            ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            cmdRun = new Button();
            cmdCancel = new Button();
            cmdNav = new Button();
            ultraTabCn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbServer)).BeginInit();
            ultraTabDb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTestPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).BeginInit();
            ultraTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabCn
            // 
            ultraTabCn.Controls.Add(this.optSqlAuth);
            ultraTabCn.Controls.Add(this.optWinAuth);
            ultraTabCn.Controls.Add(this.cmdTest);
            ultraTabCn.Controls.Add(this.llblDatabase);
            ultraTabCn.Controls.Add(this.txtDatabase);
            ultraTabCn.Controls.Add(this.lblPassword);
            ultraTabCn.Controls.Add(this.txtPassword);
            ultraTabCn.Controls.Add(this.lblUser);
            ultraTabCn.Controls.Add(this.txtUser);
            ultraTabCn.Controls.Add(this.lblDbServer);
            ultraTabCn.Controls.Add(this.txtDbServer);
            ultraTabCn.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabCn.Name = "ultraTabCn";
            ultraTabCn.Size = new System.Drawing.Size(276, 210);
            // 
            // optSqlAuth
            // 
            this.optSqlAuth.AutoSize = true;
            this.optSqlAuth.BackColor = System.Drawing.Color.Transparent;
            this.optSqlAuth.Location = new System.Drawing.Point(11, 88);
            this.optSqlAuth.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
            this.optSqlAuth.Name = "optSqlAuth";
            this.optSqlAuth.Size = new System.Drawing.Size(173, 17);
            this.optSqlAuth.TabIndex = 8;
            this.optSqlAuth.TabStop = true;
            this.optSqlAuth.Text = "Use SQL Server Authentication";
            this.optSqlAuth.UseVisualStyleBackColor = false;
            this.optSqlAuth.CheckedChanged += new System.EventHandler(this.optSqlAuth_CheckedChanged);
            // 
            // optWinAuth
            // 
            this.optWinAuth.AutoSize = true;
            this.optWinAuth.BackColor = System.Drawing.Color.Transparent;
            this.optWinAuth.Location = new System.Drawing.Point(11, 64);
            this.optWinAuth.Name = "optWinAuth";
            this.optWinAuth.Size = new System.Drawing.Size(162, 17);
            this.optWinAuth.TabIndex = 7;
            this.optWinAuth.TabStop = true;
            this.optWinAuth.Text = "Use Windows Authentication";
            this.optWinAuth.UseVisualStyleBackColor = false;
            this.optWinAuth.CheckedChanged += new System.EventHandler(this.optSqlAuth_CheckedChanged);
            // 
            // cmdTest
            // 
            this.cmdTest.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdTest.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.cmdTest.Location = new System.Drawing.Point(194, 182);
            this.cmdTest.Name = "cmdTest";
            this.cmdTest.Size = new System.Drawing.Size(75, 23);
            this.cmdTest.TabIndex = 5;
            this.cmdTest.Text = "&Test";
            this.cmdTest.Click += new System.EventHandler(this.Ultra_Test);
            // 
            // llblDatabase
            // 
            this.llblDatabase.BackColor = System.Drawing.Color.Transparent;
            this.llblDatabase.Location = new System.Drawing.Point(11, 36);
            this.llblDatabase.Name = "llblDatabase";
            this.llblDatabase.Size = new System.Drawing.Size(96, 20);
            this.llblDatabase.TabIndex = 5;
            this.llblDatabase.Text = "Database:";
            this.llblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDatabase
            // 
            this.txtDatabase.Location = new System.Drawing.Point(112, 36);
            this.txtDatabase.Name = "txtDatabase";
            this.txtDatabase.ReadOnly = true;
            this.txtDatabase.Size = new System.Drawing.Size(156, 21);
            this.txtDatabase.TabIndex = 6;
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Location = new System.Drawing.Point(26, 140);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(80, 20);
            this.lblPassword.TabIndex = 12;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(112, 140);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(156, 21);
            this.txtPassword.TabIndex = 13;
            // 
            // lblUser
            // 
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Location = new System.Drawing.Point(26, 112);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(75, 20);
            this.lblUser.TabIndex = 10;
            this.lblUser.Text = "User name:";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(112, 112);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(156, 21);
            this.txtUser.TabIndex = 11;
            // 
            // lblDbServer
            // 
            this.lblDbServer.BackColor = System.Drawing.Color.Transparent;
            this.lblDbServer.Location = new System.Drawing.Point(11, 8);
            this.lblDbServer.Name = "lblDbServer";
            this.lblDbServer.Size = new System.Drawing.Size(96, 20);
            this.lblDbServer.TabIndex = 3;
            this.lblDbServer.Text = "Server name:";
            this.lblDbServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDbServer
            // 
            this.txtDbServer.Location = new System.Drawing.Point(112, 8);
            this.txtDbServer.Name = "txtDbServer";
            this.txtDbServer.ReadOnly = true;
            this.txtDbServer.Size = new System.Drawing.Size(156, 21);
            this.txtDbServer.TabIndex = 4;
            // 
            // ultraTabDb
            // 
            ultraTabDb.Controls.Add(this.lblTestPassword);
            ultraTabDb.Controls.Add(this.txtTestPassword);
            ultraTabDb.Controls.Add(this.lblNewPassword);
            ultraTabDb.Controls.Add(this.txtNewPassword);
            ultraTabDb.Controls.Add(this.lblUserNumber);
            ultraTabDb.Controls.Add(this.txtLoginName);
            ultraTabDb.Controls.Add(this.cmbAction);
            ultraTabDb.Controls.Add(this.lblAction);
            ultraTabDb.Location = new System.Drawing.Point(1, 23);
            ultraTabDb.Name = "ultraTabDb";
            ultraTabDb.Size = new System.Drawing.Size(276, 210);
            // 
            // lblTestPassword
            // 
            this.lblTestPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblTestPassword.Location = new System.Drawing.Point(3, 62);
            this.lblTestPassword.Name = "lblTestPassword";
            this.lblTestPassword.Size = new System.Drawing.Size(105, 20);
            this.lblTestPassword.TabIndex = 22;
            this.lblTestPassword.Text = "Confirm Password:";
            this.lblTestPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTestPassword
            // 
            this.txtTestPassword.Location = new System.Drawing.Point(111, 62);
            this.txtTestPassword.Name = "txtTestPassword";
            this.txtTestPassword.PasswordChar = '*';
            this.txtTestPassword.Size = new System.Drawing.Size(156, 21);
            this.txtTestPassword.TabIndex = 23;
            // 
            // lblNewPassword
            // 
            this.lblNewPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblNewPassword.Location = new System.Drawing.Point(3, 33);
            this.lblNewPassword.Name = "lblNewPassword";
            this.lblNewPassword.Size = new System.Drawing.Size(105, 20);
            this.lblNewPassword.TabIndex = 20;
            this.lblNewPassword.Text = "New Password:";
            this.lblNewPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNewPassword
            // 
            this.txtNewPassword.Location = new System.Drawing.Point(111, 33);
            this.txtNewPassword.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.txtNewPassword.Name = "txtNewPassword";
            this.txtNewPassword.PasswordChar = '*';
            this.txtNewPassword.Size = new System.Drawing.Size(156, 21);
            this.txtNewPassword.TabIndex = 21;
            // 
            // lblUserNumber
            // 
            this.lblUserNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblUserNumber.Location = new System.Drawing.Point(3, 4);
            this.lblUserNumber.Name = "lblUserNumber";
            this.lblUserNumber.Size = new System.Drawing.Size(105, 20);
            this.lblUserNumber.TabIndex = 10;
            this.lblUserNumber.Text = "User Name:";
            this.lblUserNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtLoginName
            // 
            this.txtLoginName.Location = new System.Drawing.Point(111, 4);
            this.txtLoginName.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.Size = new System.Drawing.Size(156, 21);
            this.txtLoginName.TabIndex = 11;
            // 
            // cmbAction
            // 
            this.cmbAction.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbAction.Location = new System.Drawing.Point(112, 186);
            this.cmbAction.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.cmbAction.Name = "cmbAction";
            this.cmbAction.ReadOnly = true;
            this.cmbAction.Size = new System.Drawing.Size(156, 21);
            this.cmbAction.TabIndex = 1;
            this.cmbAction.Visible = false;
            // 
            // lblAction
            // 
            this.lblAction.BackColor = System.Drawing.Color.Transparent;
            this.lblAction.Location = new System.Drawing.Point(4, 190);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(105, 16);
            this.lblAction.TabIndex = 0;
            this.lblAction.Text = "Action:";
            this.lblAction.Visible = false;
            // 
            // ultraTab
            // 
            ultraTab.Controls.Add(ultraTabSharedControlsPage1);
            ultraTab.Controls.Add(ultraTabCn);
            ultraTab.Controls.Add(ultraTabDb);
            ultraTab.Location = new System.Drawing.Point(8, 8);
            ultraTab.Name = "ultraTab";
            ultraTab.SharedControlsPage = ultraTabSharedControlsPage1;
            ultraTab.Size = new System.Drawing.Size(280, 236);
            ultraTab.TabIndex = 3;
            utAU.Key = "CN";
            utAU.TabPage = ultraTabCn;
            utAU.Text = "Connection";
            utLL.Key = "DB";
            utLL.TabPage = ultraTabDb;
            utLL.Text = "Change Password";
            ultraTab.Tabs.AddRange(new UltraTab[] { utAU,
            utLL});
            // 
            // ultraTabSharedControlsPage1
            // 
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(276, 210);
            // 
            // cmdRun
            // 
            this.cmdRun.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdRun.Location = new System.Drawing.Point(132, 250);
            this.cmdRun.Name = "cmdRun";
            this.cmdRun.Size = new System.Drawing.Size(75, 23);
            this.cmdRun.TabIndex = 1;
            this.cmdRun.Text = "OK";
            this.cmdRun.Click += new System.EventHandler(this.Cmd_Run);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(213, 250);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 0;
            this.cmdCancel.Text = "Close";
            // 
            // cmdNav
            // 
            this.cmdNav.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmdNav.Location = new System.Drawing.Point(51, 250);
            this.cmdNav.Name = "cmdNav";
            this.cmdNav.Size = new System.Drawing.Size(75, 23);
            this.cmdNav.TabIndex = 2;
            this.cmdNav.Text = "Connect";
            this.cmdNav.Click += new System.EventHandler(this.Ultra_Connect);
            // 
            // frmSecurity
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(294, 278);
            this.Controls.Add(this.cmdNav);
            this.Controls.Add(ultraTab);
            this.Controls.Add(this.cmdRun);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSecurity";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Database Security";
            ultraTabCn.ResumeLayout(false);
            ultraTabCn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDbServer)).EndInit();
            ultraTabDb.ResumeLayout(false);
            ultraTabDb.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTestPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoginName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).EndInit();
            ultraTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public void LoadForm(string server, string database)
        {
            // Resets the connection so a reused form starts disconnected.
            this.store = null;

            this.txtDbServer.Text = server;

            this.txtDatabase.Text = database;

            // When this changes the value it raises CheckedChanged, which enables the user and
            // password boxes.
            optSqlAuth.Checked = true;

            // Applies the disconnected state: Connection tab selected, password tab and OK
            // disabled.
            EnabledObject();
        }

        #endregion

        #region Fields

        private UltraTabControl ultraTab;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Button cmdCancel;
        private UltraComboEditor cmbAction;
        private Label lblAction;
        private Button cmdRun;
        private Button cmdNav;
        private UltraButton cmdTest;
        private Label llblDatabase;
        private UltraTextEditor txtDatabase;
        private Label lblPassword;
        private UltraTextEditor txtPassword;
        private Label lblUser;
        private UltraTextEditor txtUser;
        private Label lblDbServer;
        private UltraTextEditor txtDbServer;
        private UltraTabPageControl ultraTabCn;
        private UltraTabPageControl ultraTabDb;
        private RadioButton optSqlAuth;
        private RadioButton optWinAuth;
        private Label lblUserNumber;
        private UltraTextEditor txtLoginName;
        private Label lblTestPassword;
        private UltraTextEditor txtTestPassword;
        private Label lblNewPassword;
        private UltraTextEditor txtNewPassword;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Null means disconnected; Ultra_Connect sets or clears it and ChangePassword passes it to
        /// SqlLoginHelper.
        /// </summary>
        private SqlDatabase store;
        #endregion

        #region Methods

        private void Ultra_Connect(object sender, System.EventArgs e)
        {
            try
            {
                if (this.store == null)
                {
                    // Null when server, database or the SQL user name is blank;
                    // Helper.CheckConnection receives it as is.
                    string conn = this.GetConnection();

                    // The thrown message reaches the user through the general catch below.
                    if (!Helper.CheckConnection(conn))
                        throw new MessageException(AppResource.ERR_DATA_ACCESS);
            
                    //Thiết lập kết nối
                    this.store = new SqlDatabase(conn);

                }
                else
                {
                    // Back: drops the connection so the form returns to the Connection tab.
                    this.store = null;
                }

                // Skipped when an exception is thrown, so a failed connect leaves the tab state
                // unchanged.
                this.EnabledObject();
            }
            catch (InvalidOperationException)
            {
                MessageBox.Show(AppResource.INVALID_AUTHORIZATION_MSG1, AppResource.STORE_OPR_ADMIN,
                                MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
            catch (System.Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Hàm thực hiện mục đích chọn thiết lập tham số
        /// </summary>
        private void Cmd_Run(object sender, System.EventArgs e)
        {
            try
            {
                // Convert.ToInt32 turns a null Value into 0 as well, so that case also runs
                // ChangePassword.
                Int32 act = Convert.ToInt32(this.cmbAction.Value);

                if (act == 0)
                {
                    this.ChangePassword();
                }

            }
            catch (System.Exception ex)
            {
                // Validation failures from ChangePassword surface here as their message text.
                DialogHelper.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Thay doi mat khau truong hop 1
        /// </summary>
        private void ChangePassword()
        {
            // Only the login name is required; a blank new password passes when the confirmation
            // is blank too.
            if (string.IsNullOrEmpty(this.txtLoginName.Text))
            {
                throw new MELDADEX.APP.Core.ValidationException(ResAppText.ValueNotBlank(AppResource.MSG_LOGIN_NAME));
            }
            // An exact, case-sensitive string comparison: "Abc" and "abc" are rejected.
            if (this.txtNewPassword.Text != this.txtTestPassword.Text)
            {
                throw new MELDADEX.APP.Core.ValidationException(AppResource.ERR_INVALID_PASSWORD);
            }

            // Uses the store set by Ultra_Connect; OK is enabled only while store is non-null.
            SqlLoginHelper.ChangeLoginPassword(this.store, this.txtLoginName.Text, this.txtNewPassword.Text);

            // Runs only after a successful change, so on an error the typed values stay in place.
            this.ClearObject();

            MessageBox.Show(AppResource.MSG_PASSWORD_CHANGE, AppResource.STORE_OPR_ADMIN,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Information);


        }

        private void EnabledObject()
        {
            if (this.store == null)
            {
                //Tham số kết nối
                this.ultraTab.Tabs[0].Enabled = true;
                this.ultraTab.Tabs[0].Selected = true;
                // Index 0 is "CN" and 1 is "DB", matching the AddRange order in
                // InitializeComponent.
                this.ultraTab.Tabs[1].Enabled = false;

                this.cmdRun.Enabled = false;
                this.cmdNav.Text = AppResource.TOOL_CONNECT;
            }
            else
            {
                //Tham số kết nối
                this.ultraTab.Tabs[1].Enabled = true;
                this.ultraTab.Tabs[1].Selected = true;
                this.ultraTab.Tabs[0].Enabled = false;
                this.cmdRun.Enabled = true;
                // The same button now reads Back, and a second click clears store in
                // Ultra_Connect.
                this.cmdNav.Text = AppResource.CMD_BACK;

            }
        }

        private void ClearObject()
        {
            // Only the password tab is cleared; the connection fields keep their values.
            this.txtLoginName.Text = string.Empty;
            this.txtNewPassword.Text = string.Empty;
            this.txtTestPassword.Text = string.Empty;
        }

        /// <summary>
        /// Thuc hien xac nhan thong tin tham so ket noi
        /// </summary>
        /// <param name="sender">Đối tượng xư lý sự kiện</param>
        /// <param name="e">Tham số sự kiện</param>
        private void Ultra_Test(object sender, System.EventArgs e)
        {
            try
            {
                // Tests the current tab values without changing store or the tab state.
                Helper.TestConnection(this.GetConnection());

                MessageBox.Show(AppResource.MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN,
                    MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

            }
            catch (SqlException) 
            {
                // SQL errors are reported as a bad user name or password; anything else shows its
                // own message.
                DialogHelper.ShowError(AppResource.INVALID_USERNAME_PASSWORD);
            }
            catch (System.Exception ex)
            {
                DialogHelper.ShowError(ex.Message);
            }
        }

        
        /// <summary>
        /// SqlConnectionStringBuilder quotes each value, so special characters in the fields cannot
        /// break the string. Example: server "S1", database "D", Windows auth gives "Data
        /// Source=S1;Initial Catalog=D;Integrated Security=True".
        /// </summary>
        private string GetConnection()
        {

            bool getConn = false;

            //Gán giá tri Connection
            SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder();

            conn.DataSource = this.txtDbServer.Text;
            conn.InitialCatalog = this.txtDatabase.Text;

            getConn = !(string.IsNullOrEmpty(conn.DataSource) || string.IsNullOrEmpty(conn.InitialCatalog));

            // With Windows authentication the user and password are never set, so the builder
            // leaves them out.
            conn.IntegratedSecurity = optWinAuth.Checked;

            if (!conn.IntegratedSecurity)
            {
                conn.UserID = this.txtUser.Text;
                conn.Password = this.txtPassword.Text;

                // A blank password is allowed; only a blank user name makes the result null.
                if (string.IsNullOrEmpty(conn.UserID)) getConn = false;
            }

            if (!getConn) return null;

            return conn.ConnectionString;
        }

        /// <summary>
        /// Raised for the radio being unchecked as well as the one being checked, but it reads only
        /// optWinAuth, so both calls leave the same state.
        /// </summary>
        private void optSqlAuth_CheckedChanged(object sender, System.EventArgs e)
        {
            if (optWinAuth.Checked)
            {
                this.txtUser.Enabled = false;
                this.txtPassword.Enabled = false;
            }
            else
            {
                this.txtUser.Enabled = true;
                this.txtPassword.Enabled = true;
            }
        }

        #endregion
    }
}
