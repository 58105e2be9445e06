/*
 * Shows a dialog where the user picks a SQL Server instance, an authentication mode and a
 * database, and tests the connection before closing with OK. A caller passes the application
 * configuration to LoadForm to prefill the fields from a stored connection string, then shows the
 * form. After an OK result it calls ReadForm to get the chosen settings. The server and database
 * lists are filled each time their drop-down opens: servers come from the helper, and databases
 * come from connecting to the chosen server without a catalog. The Connect tool runs
 * verifyConnection, which builds the same connection string, checks it and only then sets
 * DialogResult to OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Resources;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.Forms.Common;

namespace MELDADEX.APP.Admin.Core
{
	public class frmConnect : System.Windows.Forms.Form
	{
    /// <summary>
    /// Set by LoadForm from the configuration's general exception mode and read again in
    /// verifyConnection.
    /// </summary>
    private ExceptionModeEnum   db;
    private rrConnectConfigureParam dc;
    public rrConnectConfigureParam TabParam
    { 
      get
      { 
        return dc;
      } 
      set
      { 
        dc = value;
      } 
    }
    /// <summary>
    /// Recreated on every connectionString call, so it only ever holds the settings from the most
    /// recent build.
    /// </summary>
    private SqlConnectionStringBuilder dd;

    #region  Windows Form Designer Code 
    public frmConnect()
    {
      InitializeComponent();

      this.toolbarsManager1.CreationFilter = new HideFileMenuCreationFilter();

      Text = MELDADEX.APP.Resources.AppResource.LBL_CONNECT_TO_SERVER;
      toolbarsManager1.CreationFilter       = new HideFileMenuCreationFilter();
          
      // Wired here rather than in InitializeComponent. Both radio buttons share one container, so
      // selecting SQL authentication unchecks optWinAuth and this one handler also fires for that
      // change.
      optWinAuth.CheckedChanged            += new EventHandler(optWinAuth_CheckedChanged);
      FormLocalization();
    }
    // Method -- FormLocalization
    private void FormLocalization()
    {
      // The tool keys "Save And Close" and "Close" used below must match the keys created in
      // InitializeComponent and switched on in toolbarActions, or the indexer finds no tool.
      lblDbServer.Text                               = MELDADEX.APP.Resources.AppResource.COLLATION_SERVER_LBL + ":";
      label1.Text                                    = MELDADEX.APP.Resources.AppResource.FRM_ADMIN_CN + ":";
      optWinAuth.Text                                = MELDADEX.APP.Resources.AppResource.RD_WIN_AUTH;
      optSqlAuth.Text                                = MELDADEX.APP.Resources.AppResource.RD_SQL_AUTH;
      lblUser.Text                                   = MELDADEX.APP.Resources.AppResource.LBL_USER_NAME + ":";
      lblPassword.Text                               = MELDADEX.APP.Resources.AppResource.COL_PASSWORD + ":";
      label2.Text                                    = MELDADEX.APP.Resources.AppResource.LBL_DATABASE + ":";
      this.toolbarsManager1.Tools["Save And Close"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.CMD_CONNECT;
      this.toolbarsManager1.Tools["Close"].SharedProps.Caption          = MELDADEX.APP.Resources.AppResource.CMD_CLOSE;

      this.toolbarsManager1.Ribbon.Tabs["ribbon1"].Caption              = MELDADEX.APP.Resources.AppResource.LBL_HOME;
      }
    #endregion

    #region load and read form
    /// <summary>
    /// enable 
    /// </summary>
    private void optWinAuth_CheckedChanged(object sender, EventArgs e)
    {
        txtPassword.Enabled = txtUser.Enabled = !optWinAuth.Checked;
    }
    /// <summary>
    /// return Servers
    /// </summary>
    public System.Collections.Generic.List<string> Servers()
    {
      // Returns null after showing the error, so callers must handle a null list.
      try
      {
        return MELDADEX.APP.DB.Helper.Servers();
        }
      catch (Exception eee)
      {
        DialogHelper.ShowError(eee.Message);
        return null;
      }
      }
    /// <summary>
    /// Load gui form
    /// </summary>
    public void LoadForm(rrappConfiguration rrappconf)
    {
      try
      { 
        db = rrappconf.General.ExceptionMode;
        // When the Database configuration type is disabled, no field is set and neither radio
        // button is checked. ReadForm then builds SQL authentication, because optWinAuth is
        // unchecked.
        if (rrappconf.IsTypeEnabled(rrappConfigurationType.Database))
        {
          if (rrappconf.Database.IsDefined)
          {
            // A malformed stored string makes the builder throw, and the catch below shows its
            // message with the form left partly filled.
            SqlConnectionStringBuilder d = new SqlConnectionStringBuilder(rrappconf.Database.ConnectionString);
            comboServer.Value                              = d.DataSource;
            comboDatabase.Value                            = d.InitialCatalog; 

            // If Windows authentication is disabled on the form, a stored integrated-security
            // string still falls back to SQL authentication, with only the user name restored.
            if (optWinAuth.Enabled && d.IntegratedSecurity)
            {
              optWinAuth.Checked = true;                
            }
            else
            {
              optSqlAuth.Checked                           = true;            
              txtUser.Text                                 = d.UserID;             
              txtPassword.Text                             = "";           // do not preload password
            }
          }
          else
          {
            // With no stored connection, Windows authentication is the default wherever it is
            // allowed.
            if (optWinAuth.Enabled)
            {
              optWinAuth.Checked = true;
            }
            else
            {
              optSqlAuth.Checked = true;
            }
          }
        }
        }
      catch (Exception Ex)
      {
        DialogHelper.ShowError(Ex.Message);
      }
      }

    /// <summary>
    /// ConnectionString is null whenever connectionString's checks fail. A null combo Value becomes
    /// an empty Name or Server through Convert.ToString.
    /// </summary>
    public void ReadForm(out rrConfigDatabase connectedDB)
    {
      connectedDB = new rrConfigDatabase();
      connectedDB.Name = Convert.ToString(comboDatabase.Value);

      connectedDB.Server = Convert.ToString(comboServer.Value);
      connectedDB.ConnectionString = connectionString();
    }

    /// <summary>
    /// Builds the full connection string, including the database, or returns null. For example,
    /// server "SRV1" with no database chosen and Windows authentication gives "Data
    /// Source=SRV1;Initial Catalog=master;Integrated Security=True". The same input with SQL
    /// authentication and an empty user name gives null.
    /// </summary>
    private string connectionString()
    {
      bool isOk                    = true;
      dd = new SqlConnectionStringBuilder();

      // datasource
      dd.DataSource                          =  Convert.ToString(comboServer.Value);

      // database
      if (comboServer.Value != null && comboDatabase.Value != null)
        dd.InitialCatalog                    = Convert.ToString(comboDatabase.Value);
      else dd.InitialCatalog = "master";
      // An empty server always fails here. The catalog can only be empty if the database combo
      // holds an empty string, because a null value was replaced by "master".
      isOk                        = (! String.IsNullOrEmpty(dd.DataSource)) && (! String.IsNullOrEmpty(dd.InitialCatalog));
      // autentification
      dd.IntegratedSecurity            = optWinAuth.Checked;

      if (!dd.IntegratedSecurity)
      {// SQL Server authentification
        dd.UserID                      = txtUser.Text;
        dd.Password                    = txtPassword.Text;

        if ( String.IsNullOrEmpty(dd.UserID))
        {
          isOk = false;
        }
      }
      if (isOk)
      {
        return dd.ConnectionString;
      }
      else
      {
        return null;
      }
   }

    /// <summary>
    /// Builds the string used to list databases. It matches connectionString but sets no Initial
    /// Catalog. With no server chosen, Value is null and ToString throws, and dbDroppedDown's catch
    /// turns that into the login-failed message.
    /// </summary>
    private string getConnectionStringForDB()
    {
      bool isOk = true;
      SqlConnectionStringBuilder dbConnection = new SqlConnectionStringBuilder();

      // datasource
      dbConnection.DataSource = comboServer.Value.ToString();
      isOk = !String.IsNullOrEmpty(dbConnection.DataSource);

      // autentification
      dbConnection.IntegratedSecurity = optWinAuth.Checked;

      if (!dbConnection.IntegratedSecurity)
      {// SQL Server authentification
        dbConnection.UserID = txtUser.Text;
        dbConnection.Password = txtPassword.Text;
        if (String.IsNullOrEmpty(dbConnection.UserID))
        {
          isOk = false;
        }
      }
      if (isOk)
      {
        return dbConnection.ConnectionString;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Runs on BeforeDropDown, so the server list is queried again each time the list opens. The
    /// wait cursor is restored on both the success and the error path.
    /// </summary>
    private void serverDropDown(object sender, CancelEventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;

     
      try
      {
        comboServer.Items.Clear();
        foreach (string s in MELDADEX.APP.DB.Helper.Servers())
        {
          comboServer.Items.Add(s);
        }
        this.Cursor = Cursors.Default;
       
      }
      catch (Exception Ex)
      {
        this.Cursor = Cursors.Default;
        DialogHelper.ShowError(Ex.Message);
      }
      }

    private void dbDroppedDown(object sender, CancelEventArgs e)
    {
      try
      {
        // Clearing first, and again in the catch, keeps entries from an earlier server from
        // staying in the list.
        comboDatabase.Items.Clear();
        System.Collections.Generic.List<string> dbList = MELDADEX.APP.DB.Helper.Databases(getConnectionStringForDB());
        foreach (string s in dbList)
        {
          comboDatabase.Items.Add(s);
        }
      }
      catch (Exception)
      {
        comboDatabase.Items.Clear();
        // Every exception, whatever its cause, is reported as a login failure for the typed user
        // name.
        MessageBox.Show(MELDADEX.APP.Resources.AppResource.LBL_LOGIN_FAILED_FOR + " " + txtUser.Text + "'", MELDADEX.APP.Resources.AppResource.STORE_OPR_ADMIN);
      }
    }
    #endregion

    #region Class methods

    // Method -- verify connection
    private void verifyConnection()
    {
      try
      {
        ExceptionModeEnum prevExMode  = db;
        if (prevExMode != db)
          ExceptionHandler.Verify(prevExMode);
        rrConfigDatabase connectDBParam   = new rrConfigDatabase();
        // ReadForm replaces the instance created on the line above with a new one.
        ReadForm(out connectDBParam);
        MELDADEX.APP.DB.Helper.CheckConnection(connectDBParam.ConnectionString);
        // Reached only when CheckConnection returns without throwing. Setting DialogResult on a
        // modal form closes it with OK.
        DialogResult = DialogResult.OK;
      }
      catch (SqlException e)
      {
        if (e.ErrorCode == -2146232060)
          MessageBox.Show(String.Format(MELDADEX.APP.Resources.AppResource.MSG_NOT_CONNECT_TO_DB, txtUser.Text), MELDADEX.APP.Resources.AppResource.STORE_OPR_ADMIN);
        else
          MessageBox.Show(String.Format(MELDADEX.APP.Resources.AppResource.MSG_NOT_CONNECT_TO_DB, txtUser.Text), MELDADEX.APP.Resources.AppResource.STORE_OPR_ADMIN);

        // cancel OK operation
        DialogResult = DialogResult.None;
      }
      catch (InvalidOperationException e)
      {
        // An empty server text gets its own message. Any other InvalidOperationException is
        // reported as a connection failure. Exceptions of other types are not caught here and
        // leave the handler.
        if (string.IsNullOrEmpty(comboServer.Text))
        {
          MessageBox.Show(MELDADEX.APP.Resources.AppResource.MSG_SERVER_BLANK, MELDADEX.APP.Resources.AppResource.STORE_OPR_ADMIN);
        }
        else
          MessageBox.Show(String.Format(MELDADEX.APP.Resources.AppResource.MSG_NOT_CONNECT_TO_DB, txtUser.Text), MELDADEX.APP.Resources.AppResource.STORE_OPR_ADMIN);
        // cancel OK operation
        DialogResult = DialogResult.None;
      }
    }
    #endregion
    private void toolbarActions(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
    {
      // The "Exit" tool added in InitializeComponent has no case, so a click on it does nothing
      // here.
      switch (e.Tool.Key)
      {
        case "Save And Close":
          verifyConnection();
          break;
        case "Close":
          // Closes without setting DialogResult, so a modal caller sees Cancel and should not call
          // ReadForm.
          this.Close();
          break;
      }
    }

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
        if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
      Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbon1");
      Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
      Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save And Close");
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
      Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConnect));
      this.lblDbServer = new System.Windows.Forms.Label();
      this.comboServer = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.label1 = new System.Windows.Forms.Label();
      this.optSqlAuth = new System.Windows.Forms.RadioButton();
      this.optWinAuth = new System.Windows.Forms.RadioButton();
      this.lblPassword = new System.Windows.Forms.Label();
      this.txtPassword = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.lblUser = new System.Windows.Forms.Label();
      this.txtUser = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.label2 = new System.Windows.Forms.Label();
      this.comboDatabase = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
      this.frmConnect_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
      this._frmConnect_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.toolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
      this._frmConnect_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._frmConnect_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._frmConnect_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      ((System.ComponentModel.ISupportInitialize)(this.comboServer)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtUser)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.comboDatabase)).BeginInit();
      this.frmConnect_Fill_Panel.ClientArea.SuspendLayout();
      this.frmConnect_Fill_Panel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager1)).BeginInit();
      this.SuspendLayout();
      // 
      // lblDbServer
      // 
      this.lblDbServer.BackColor = System.Drawing.Color.Transparent;
      this.lblDbServer.Location = new System.Drawing.Point(25, 12);
      this.lblDbServer.Name = "lblDbServer";
      this.lblDbServer.Size = new System.Drawing.Size(96, 20);
      this.lblDbServer.TabIndex = 13;
      this.lblDbServer.Text = "Server:";
      this.lblDbServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // comboServer
      // 
      this.comboServer.AlwaysInEditMode = true;
      this.comboServer.Location = new System.Drawing.Point(132, 11);
      this.comboServer.Name = "comboServer";
      this.comboServer.Size = new System.Drawing.Size(184, 21);
      this.comboServer.TabIndex = 14;
      this.comboServer.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.serverDropDown);
      // 
      // label1
      // 
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Location = new System.Drawing.Point(25, 54);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(161, 20);
      this.label1.TabIndex = 16;
      this.label1.Text = "Connection information:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // optSqlAuth
      // 
      this.optSqlAuth.AutoSize = true;
      this.optSqlAuth.BackColor = System.Drawing.Color.Transparent;
      this.optSqlAuth.Location = new System.Drawing.Point(28, 110);
      this.optSqlAuth.Name = "optSqlAuth";
      this.optSqlAuth.Size = new System.Drawing.Size(173, 17);
      this.optSqlAuth.TabIndex = 19;
      this.optSqlAuth.TabStop = true;
      this.optSqlAuth.Text = "Use SQL Server Authentication";
      this.optSqlAuth.UseVisualStyleBackColor = false;
      // 
      // optWinAuth
      // 
      this.optWinAuth.AutoSize = true;
      this.optWinAuth.BackColor = System.Drawing.Color.Transparent;
      this.optWinAuth.Location = new System.Drawing.Point(28, 87);
      this.optWinAuth.Name = "optWinAuth";
      this.optWinAuth.Size = new System.Drawing.Size(162, 17);
      this.optWinAuth.TabIndex = 18;
      this.optWinAuth.TabStop = true;
      this.optWinAuth.Text = "Use Windows Authentication";
      this.optWinAuth.UseVisualStyleBackColor = true;
      // 
      // lblPassword
      // 
      this.lblPassword.BackColor = System.Drawing.Color.Transparent;
      this.lblPassword.Location = new System.Drawing.Point(44, 163);
      this.lblPassword.Name = "lblPassword";
      this.lblPassword.Size = new System.Drawing.Size(86, 20);
      this.lblPassword.TabIndex = 24;
      this.lblPassword.Text = "Password:";
      this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // txtPassword
      // 
      this.txtPassword.Location = new System.Drawing.Point(132, 165);
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.PasswordChar = '*';
      this.txtPassword.Size = new System.Drawing.Size(184, 21);
      this.txtPassword.TabIndex = 25;
      // 
      // lblUser
      // 
      this.lblUser.BackColor = System.Drawing.Color.Transparent;
      this.lblUser.Location = new System.Drawing.Point(43, 136);
      this.lblUser.Name = "lblUser";
      this.lblUser.Size = new System.Drawing.Size(86, 20);
      this.lblUser.TabIndex = 22;
      this.lblUser.Text = "User name:";
      this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // txtUser
      // 
      this.txtUser.Location = new System.Drawing.Point(132, 138);
      this.txtUser.Name = "txtUser";
      this.txtUser.Size = new System.Drawing.Size(184, 21);
      this.txtUser.TabIndex = 23;
      // 
      // label2
      // 
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Location = new System.Drawing.Point(25, 215);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(66, 20);
      this.label2.TabIndex = 26;
      this.label2.Text = "Database:";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // comboDatabase
      // 
      this.comboDatabase.Location = new System.Drawing.Point(132, 214);
      this.comboDatabase.Name = "comboDatabase";
      this.comboDatabase.Size = new System.Drawing.Size(184, 21);
      this.comboDatabase.TabIndex = 27;
      this.comboDatabase.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.dbDroppedDown);
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraLabel1.Location = new System.Drawing.Point(16, 41);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(299, 1);
      this.ultraLabel1.TabIndex = 30;
      // 
      // ultraLabel2
      // 
      this.ultraLabel2.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraLabel2.Location = new System.Drawing.Point(17, 198);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(299, 1);
      this.ultraLabel2.TabIndex = 31;
      // 
      // ultraLabel3
      // 
      this.ultraLabel3.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
      this.ultraLabel3.Location = new System.Drawing.Point(17, 249);
      this.ultraLabel3.Name = "ultraLabel3";
      this.ultraLabel3.Size = new System.Drawing.Size(299, 1);
      this.ultraLabel3.TabIndex = 32;
      // 
      // frmConnect_Fill_Panel
      // 
      // 
      // frmConnect_Fill_Panel.ClientArea
      // 
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel3);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel2);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.ultraLabel1);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.comboDatabase);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.label2);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.lblPassword);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.txtPassword);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.lblUser);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.txtUser);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.optSqlAuth);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.optWinAuth);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.label1);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.comboServer);
      this.frmConnect_Fill_Panel.ClientArea.Controls.Add(this.lblDbServer);
      this.frmConnect_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      this.frmConnect_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.frmConnect_Fill_Panel.Location = new System.Drawing.Point(8, 151);
      this.frmConnect_Fill_Panel.Name = "frmConnect_Fill_Panel";
      this.frmConnect_Fill_Panel.Size = new System.Drawing.Size(328, 294);
      this.frmConnect_Fill_Panel.TabIndex = 0;
      // 
      // _frmConnect_Toolbars_Dock_Area_Left
      // 
      this._frmConnect_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._frmConnect_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._frmConnect_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._frmConnect_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._frmConnect_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
      this._frmConnect_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
      this._frmConnect_Toolbars_Dock_Area_Left.Name = "_frmConnect_Toolbars_Dock_Area_Left";
      this._frmConnect_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 294);
      this._frmConnect_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager1;
      // 
      // toolbarsManager1
      // 
      this.toolbarsManager1.DesignerFlags = 1;
      this.toolbarsManager1.DockWithinContainer = this;
      this.toolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
      this.toolbarsManager1.Office2007UICompatibility = false;
      buttonTool1.InstanceProps.IsFirstInGroup = true;
      this.toolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool16,
            buttonTool1});
      ribbonTab1.Caption = "Home";
      ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2});
      ribbonGroup1.Caption = "";
      buttonTool17.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
      ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17});
      ribbonGroup2.Caption = "";
      buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
      ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3});
      this.toolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
      this.toolbarsManager1.Ribbon.Visible = true;
      this.toolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
      appearance3.Image = ImgAppAdminResources.Connect4Icon48;
      buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
      appearance4.Image = ImgAppAdminResources.SaveIcon24;
      buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
      buttonTool6.SharedPropsInternal.Caption = "Connect";
      appearance1.Image = AdminResources.Exit10Icon48;
      buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance1;
      appearance2.Image = AdminResources.Exit10Icon24;
      buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
      buttonTool5.SharedPropsInternal.Caption = "Close";
      this.toolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool4,
            buttonTool5});
      this.toolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolbarActions);
      // 
      // _frmConnect_Toolbars_Dock_Area_Right
      // 
      this._frmConnect_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._frmConnect_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._frmConnect_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._frmConnect_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._frmConnect_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
      this._frmConnect_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(336, 151);
      this._frmConnect_Toolbars_Dock_Area_Right.Name = "_frmConnect_Toolbars_Dock_Area_Right";
      this._frmConnect_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 294);
      this._frmConnect_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager1;
      // 
      // _frmConnect_Toolbars_Dock_Area_Top
      // 
      this._frmConnect_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._frmConnect_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._frmConnect_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._frmConnect_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._frmConnect_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._frmConnect_Toolbars_Dock_Area_Top.Name = "_frmConnect_Toolbars_Dock_Area_Top";
      this._frmConnect_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(344, 151);
      this._frmConnect_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager1;
      // 
      // _frmConnect_Toolbars_Dock_Area_Bottom
      // 
      this._frmConnect_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._frmConnect_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this._frmConnect_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._frmConnect_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._frmConnect_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
      this._frmConnect_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 445);
      this._frmConnect_Toolbars_Dock_Area_Bottom.Name = "_frmConnect_Toolbars_Dock_Area_Bottom";
      this._frmConnect_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(344, 8);
      this._frmConnect_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager1;
      // 
      // frmConnect
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(344, 453);
      this.Controls.Add(this.frmConnect_Fill_Panel);
      this.Controls.Add(this._frmConnect_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._frmConnect_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._frmConnect_Toolbars_Dock_Area_Bottom);
      this.Controls.Add(this._frmConnect_Toolbars_Dock_Area_Top);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmConnect";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Connect to server";
      ((System.ComponentModel.ISupportInitialize)(this.comboServer)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtPassword)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtUser)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.comboDatabase)).EndInit();
      this.frmConnect_Fill_Panel.ClientArea.ResumeLayout(false);
      this.frmConnect_Fill_Panel.ClientArea.PerformLayout();
      this.frmConnect_Fill_Panel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager1)).EndInit();
      this.ResumeLayout(false);

    }
		#endregion

    /// <summary>
    /// The combo boxes, text editors and optWinAuth below are the inputs read by connectionString,
    /// getConnectionStringForDB and the drop-down handlers.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblDbServer;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor comboServer;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.RadioButton optSqlAuth;
    private System.Windows.Forms.RadioButton optWinAuth;
    private System.Windows.Forms.Label lblPassword;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPassword;
    private System.Windows.Forms.Label lblUser;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtUser;
    private System.Windows.Forms.Label label2;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor comboDatabase;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    private Infragistics.Win.Misc.UltraLabel ultraLabel3;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager toolbarsManager1;
    private Infragistics.Win.Misc.UltraPanel frmConnect_Fill_Panel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmConnect_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmConnect_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmConnect_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmConnect_Toolbars_Dock_Area_Bottom;
  }
}
