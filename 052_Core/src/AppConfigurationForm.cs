/*
 * Moves application settings between an rrappConfiguration object and the controls of this dialog.
 * LoadConfiguration copies each configuration section into its controls, mostly gated by
 * IsTypeEnabled. SaveConfiguration reads the same controls back into the same sections, so the two
 * methods must stay paired control for control. Database and offline connection strings are parsed
 * with SqlConnectionStringBuilder on load and rebuilt from the text boxes on save; the rebuilt
 * string is null when the server, the database or a SQL user ID is missing. Event handlers enable
 * or disable credential fields, test the primary connection, and run file and folder dialogs that
 * write the chosen path back into a text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using System.Data.SqlClient;
using Infragistics.Win.UltraWinTabControl;

using MELDADEX.APP.Admin.Core;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;


///-------------------------------------------------------------------------------------------------
/// <summary>    Application configuration form. </summary>
///-------------------------------------------------------------------------------------------------
internal partial class AppConfigurationForm : Form
{
    /// <summary>
    /// Key and title of the ribbon group that LoadConfiguration constructs each time it runs.
    /// </summary>
    private const string                    RIBBON_GROUP_KEY = "MASK";
    private const string                    RIBBON_GROUP_TITLE = "Mask";

    /// <summary>
    /// Reduces the tab control to one "Connect" tab when the form was opened in Connect mode
    /// (_rrInvoke equal to rrConnectConfigureParam.Connect); in any other mode it changes nothing.
    /// Tabs are addressed by position, so the control needs at least ten tabs, or an index
    /// exception is raised that LoadConfiguration catches and reports.
    /// </summary>
    private void ConfigureConnectTabs()
    {
        if (_rrInvoke == rrConnectConfigureParam.Connect)
        {
            // The first tab is enabled, selected and renamed before the others are hidden, so the
            // form still shows an active, visible page.
            this.mainTabControl.Tabs[0].Enabled = true;
            this.mainTabControl.Tabs[0].Selected = true;
            this.mainTabControl.Tabs[0].Text = "Connect";
            this.mainTabControl.Tabs[1].Visible = false;
            this.mainTabControl.Tabs[2].Visible = false;
            this.mainTabControl.Tabs[3].Visible = false;
            this.mainTabControl.Tabs[4].Visible = false;
            this.mainTabControl.Tabs[5].Visible = false;
            this.mainTabControl.Tabs[6].Visible = false;
            this.mainTabControl.Tabs[7].Visible = false;
            this.mainTabControl.Tabs[8].Visible = false;
            this.mainTabControl.Tabs[9].Visible = false;
        }
    }


    #region Other Methods
    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Configuration to UI. </summary>
    /// <param name="rrCfg"> The cfg. </param>
    ///-------------------------------------------------------------------------------------------------
    public void LoadConfiguration(rrappConfiguration rrCfg)
    {
        // One try block covers every section. An exception in one section, such as a malformed
        // stored connection string, shows its message and leaves that section and all later
        // sections unfilled.
        try
        {
            configDatabase = rrCfg.Database;
            RibbonGroup rrgrMask = new RibbonGroup(RIBBON_GROUP_KEY, RIBBON_GROUP_TITLE);
            // Tab visibility is first set by key. ConfigureConnectTabs then runs and, in Connect
            // mode, hides tabs by index, which overrides these settings.
            this.mainTabControl.Tabs["FP"].Visible = true;
            this.mainTabControl.Tabs["SV"].Visible = false;      
            this.mainTabControl.Tabs["CN"].Visible = false;
            this.mainTabControl.Tabs["EX"].Visible = false;  
            ConfigureConnectTabs();

            // The mode is kept in the exceptionMode field as well as shown in the combo.
            // SaveConfiguration reads it back from the combo, not from the field.
            exceptionMode = rrCfg.General.ExceptionMode;
            this.exceptionModeCombo.Value = exceptionMode; 

            string path = string.Empty;
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");

            #region Database
            if (rrCfg.IsTypeEnabled(rrappConfigurationType.Database))
            {
                // The Windows authentication radio is enabled before the checks below. Those
                // checks therefore see it as enabled, and the stored IntegratedSecurity flag alone
                // decides which radio gets checked.
                winAuthRadio.Enabled = true;
                if (rrCfg.Database.IsDefined)
                {
                    // The stored string is split back into its parts. SqlConnectionStringBuilder
                    // throws ArgumentException on a malformed string, which ends loading through
                    // the catch below.
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(rrCfg.Database.ConnectionString);
                    primaryServerText.Text = builder.DataSource;
                    primaryDatabaseText.Text = builder.InitialCatalog;
                    // Windows authentication is shown only when the stored string uses integrated
                    // security; in every other case the SQL authentication fields are filled.
                    if (winAuthRadio.Enabled && builder.IntegratedSecurity)
                        winAuthRadio.Checked = true;
                    else
                    {
                        sqlAuthRadio.Checked = true;
                        sqlAuthRadio.Enabled = true;

                        primaryPasswordText.Text = builder.UserID;
                        primaryUserText.Text = builder.Password;
                        // ConnectTimeout is the parsed value, or the builder default of 15 seconds
                        // when the stored string has no timeout.
                        primaryTimeoutEditor.Text = Convert.ToString(builder.ConnectTimeout);
                    }
                }
                else
                {
                    // With no stored connection, the Windows authentication radio is checked,
                    // because it was enabled just above.
                    if (winAuthRadio.Enabled)
                        winAuthRadio.Checked = true;
                    else
                        sqlAuthRadio.Checked = true;
                }
            }
            #endregion

            #region Client Connection
            if (rrCfg.IsTypeEnabled(rrappConfigurationType.Client))
            {
                // Each Client value goes into one control. SaveConfiguration reads the same four
                // controls back, so a control added here needs a matching line there.
                storeNameText.Text          = rrCfg.Connection.Host;
                numberEditor.Value          = rrCfg.Connection.Port;
                transportCombo.Value        = rrCfg.Connection.Transport;
                endpointText.Text           = rrCfg.Connection.SPN;
            }
            #endregion

            #region Server Configuration
            if (rrCfg.IsTypeEnabled(rrappConfigurationType.Server))
            {
                // Server values land in the controls named here, for example Host in timeoutText
                // and MaxSessions in reprintEditor. SaveConfiguration reads these same controls,
                // so the pairing must stay identical in both methods.
                timeoutText.Text                = rrCfg.Server.Host;
                reprintEditor.Value             = rrCfg.Server.MaxSessions;
                useStoreLogoCheck.Checked       = rrCfg.Server.LocalEnabled;
                pageCountEditor.Value           = rrCfg.Server.LocalPort;
                useReceiptCheck.Checked         = rrCfg.Server.TcpEnabled;
                receiptCountEditor.Value        = rrCfg.Server.TcpPort;
                copyCountEditor.Value           = rrCfg.Server.SysPort;
            }
            #endregion

            #region Register
            if (rrCfg.IsTypeEnabled(rrappConfigurationType.Regsiter))
            {
                // A register number of zero or less is shown as "1". For example, a stored 0 shows
                // "1" and a stored 5 shows "5".
                if (rrCfg.Register.Number > 0)
                    timeoutEditor.Text              = rrCfg.Register.Number.ToString();
                else
                    timeoutEditor.Text              = "1";
                if (string.IsNullOrEmpty(rrCfg.Register.StoreLogo))
                {
                    // With no logo stored, the field starts at the application's Pictures folder
                    // plus a trailing backslash. For example, it shows "C:\App\Pictures\" when the
                    // entry assembly is in "C:\App".
                    receiptText.Text = GetApplicationDirectory() + "\\";
                }
                else
                {
                    receiptText.Text = rrCfg.Register.StoreLogo;
                }
                if (string.IsNullOrEmpty(rrCfg.Register.StorePicture))
                {
                    picturesPathText.Text = "";
                }
                else
                {
                    picturesPathText.Text = rrCfg.Register.StorePicture;
                }
                // An empty stored language falls back to the "en-US" culture.
                if (string.IsNullOrEmpty(rrCfg.Register.Language))
                    cultureCombo.Value             = "en-US";
                else
                    cultureCombo.Value             = rrCfg.Register.Language;
            }
            #endregion

            #region SMTP
            if (rrCfg.IsTypeEnabled(rrappConfigurationType.Smtp))
            {
                if (rrCfg.Smtp.UseEReceipt)
                    useEReceiptCheck.Checked          = true;
                else
                    useEReceiptCheck.Checked = false;


                // The SMTP text fields are overwritten only when the stored value is non-empty;
                // otherwise they keep whatever text the control already had.
                if (!string.IsNullOrEmpty(rrCfg.Smtp.SmtpHost))
                    smtpHostEditor.Text    = rrCfg.Smtp.SmtpHost;

                // The port is always written, so a stored 0 appears as "0". SaveConfiguration
                // turns an empty box back into 0.
                smtpHostText.Text    = rrCfg.Smtp.SmtpPort.ToString();

                if (!string.IsNullOrEmpty(rrCfg.Smtp.UserName))
                    smtpUserNameEditor.Text        = rrCfg.Smtp.UserName;

                if (!string.IsNullOrEmpty(rrCfg.Smtp.EmailSubject))
                    emailFromText.Text = rrCfg.Smtp.EmailSubject;

                if (!string.IsNullOrEmpty(rrCfg.Smtp.EmailFrom))
                    emailFromEditor.Text     = rrCfg.Smtp.EmailFrom;

                if (!string.IsNullOrEmpty(rrCfg.Smtp.Password))
                    smtpPasswordEditor.Text     = rrCfg.Smtp.Password;

                // The stored SmtpAuth value is shown as its enum value, and saving writes that
                // enum's integer value.
                authMethodCombo.Value = (SmtpAuthenticationMethod)rrCfg.Smtp.SmtpAuth;

                if (rrCfg.Smtp.RequireSecureConnection)
                    secureConnectionCheck.Checked = true;
                else
                    secureConnectionCheck.Checked = false;
             

            }
            #endregion

            #region Path
            // Path values are loaded whatever configuration types are enabled. Each empty value
            // falls back to a folder under the application base directory; for example,
            // BaseDirectory "C:\App\" gives "C:\App\Labels".
            if (!string.IsNullOrEmpty(rrCfg.Path.Labels))
                labelsFolderText.Text = rrCfg.Path.Labels;
            else
                labelsFolderText.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Labels");
            if (!string.IsNullOrEmpty(rrCfg.Path.Receipts))
                receiptsText.Text = rrCfg.Path.Receipts;
            else
                receiptsText.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Receipts");
            if (!string.IsNullOrEmpty(rrCfg.Path.Pictures))
                picText.Text = rrCfg.Path.Pictures;
            else
                picText.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pictures");

            if (!string.IsNullOrEmpty(rrCfg.Path.Reports))
                folderPathEditor.Text                = rrCfg.Path.Reports;
            else
                folderPathEditor.Text                = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");

            //ActiveReports path

            if (!string.IsNullOrEmpty(rrCfg.Path.ActiveReports))
                folderPathText.Text       = rrCfg.Path.ActiveReports;
            else
                folderPathText.Text       = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports");
            #endregion

            #region Templates
            if (rrCfg.IsTypeEnabled(rrappConfigurationType.Templates))
            {
                // Each of the five template paths is copied exactly as stored, with no default for
                // an empty value.
                purchaseOrderTemplatePath.Text          = rrCfg.Templates.POrder;
                invTransText.Text                       = rrCfg.Templates.POReceive;
                inventoryTransferTemplatePath.Text      = rrCfg.Templates.InvTransfer;
                accStateText.Text                       = rrCfg.Templates.TransReceive;
                accountStatementTemplatePath.Text       = rrCfg.Templates.AccStatement;
            }
            #endregion

            #region Offline
            if (rrCfg.IsTypeEnabled(rrappConfigurationType.Templates))
            {
                if (rrCfg.Offline.IsDefined)
                {
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(rrCfg.Offline.ConnetionString);
                    if (offlineWinRadio.Enabled && builder.IntegratedSecurity)
                        offlineWinRadio.Checked = true;
                    else
                    {
                        offlineSqlRadio.Checked = true;
                        offlineSqlRadio.Enabled = true;
                        offlineUserText.Text = builder.UserID;
                        offlineServerText.Text = builder.Password ;
                    }
                }
                else
                {
                    // With no stored offline connection, Windows authentication is chosen when its
                    // radio is enabled, and SQL authentication otherwise.
                    if (offlineWinRadio.Enabled)
                        offlineWinRadio.Checked = true;
                    else
                        offlineSqlRadio.Checked = true;

                }
                // These three Offline values are written after the authentication branch, whether
                // or not an offline connection string is defined.
                offlineTimeoutText.Text = rrCfg.Offline.ServerName;
                offlinePasswordText.Text = rrCfg.Offline.Database;
                numericValueEditor.Text = rrCfg.Offline.ConnectionTimeout.ToString();
            }
            #endregion
        }
        catch (Exception uiEx)
        {
            // The exception's message is shown and nothing is rethrown, so the caller gets no
            // signal that loading stopped early.
            DialogHelper.ShowError(uiEx.Message);
        }
    }


    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Configuration from UI. </summary>
    /// <param name="rrCfg"> The cfg. </param>
    ///-------------------------------------------------------------------------------------------------
    public void SaveConfiguration(rrappConfiguration rrCfg)
    {
        //General Configuration
        rrCfg.General.ExceptionMode = (ExceptionModeEnum) exceptionModeCombo.Value;

        #region Database
        if (rrCfg.IsTypeEnabled(rrappConfigurationType.Database))
        {
            rrCfg.Database.Server = primaryServerText.Text;
            rrCfg.Database.Name = this.primaryDatabaseText.Text;
            // The connection string is rebuilt from the controls and becomes null when
            // BuildDatabaseConnectionString finds the server, the database or the SQL user
            // missing.
            rrCfg.Database.ConnectionString = BuildDatabaseConnectionString();
        }
        #endregion

        #region Client Connection
        if (rrCfg.IsTypeEnabled(rrappConfigurationType.Client))
        {
            rrCfg.Connection.Host = storeNameText.Text;
            // Convert.ToInt32 on the editor's boxed value turns null into 0 and throws when the
            // value cannot be converted.
            rrCfg.Connection.Port = Convert.ToInt32(numberEditor.Value); ;
            rrCfg.Connection.Transport      = (EndpointTransportEnum)transportCombo.Value;
            rrCfg.Connection.SPN            = endpointText.Text;
        }
        #endregion

        #region Server Configuration
        if (rrCfg.IsTypeEnabled(rrappConfigurationType.Server))
        {
            rrCfg.Server.Host = timeoutText.Text;
            // Each numeric editor value goes through Convert.ToInt32, which turns a null value
            // into 0.
            rrCfg.Server.MaxSessions = Convert.ToInt32(this.reprintEditor.Value);
            rrCfg.Server.LocalEnabled = this.useStoreLogoCheck.Checked;
            rrCfg.Server.LocalPort = Convert.ToInt32(pageCountEditor.Value);
            rrCfg.Server.TcpEnabled = useReceiptCheck.Checked;
            rrCfg.Server.TcpPort = Convert.ToInt32(receiptCountEditor.Value);
            rrCfg.Server.SysPort            = Convert.ToInt32(copyCountEditor.Value);
        }
        #endregion

        #region Register
        if (rrCfg.IsTypeEnabled(rrappConfigurationType.Regsiter))
        {
            // An empty editor gives register number 0. Otherwise the text is parsed: "7" gives 7,
            // and non-numeric text throws FormatException.
            rrCfg.Register.Number = timeoutEditor.Value.ToString() == "" ? 0 : Convert.ToInt32(timeoutEditor.Text);
            rrCfg.Register.StoreLogo    = receiptText.Text;
            rrCfg.Register.StorePicture = picturesPathText.Text;
            // With no item selected, the language is stored as an empty string, which
            // LoadConfiguration later shows as "en-US".
            rrCfg.Register.Language     = (this.cultureCombo.SelectedItem == null) ?  "" : Convert.ToString(this.cultureCombo.Value);
        }
        #endregion

        #region SMtp
        if (rrCfg.IsTypeEnabled(rrappConfigurationType.Smtp))
        {
            rrCfg.Smtp.UseEReceipt                     = useEReceiptCheck.Checked;
            // SMTP text values are trimmed before they are stored, so " mail " is stored as
            // "mail".
            rrCfg.Smtp.SmtpHost                        = smtpHostEditor.Text.Trim();
            // An empty port box stores 0. Otherwise the trimmed text is parsed, so " 25 " gives
            // 25, and non-numeric text throws FormatException.
            rrCfg.Smtp.SmtpPort                        =  string.IsNullOrEmpty(smtpHostText.Text)  ? 0: Convert.ToInt32(smtpHostText.Text.Trim());
            rrCfg.Smtp.UserName                        = smtpUserNameEditor.Text.Trim();
            rrCfg.Smtp.EmailSubject                    = emailFromText.Text.Trim();
            rrCfg.Smtp.EmailFrom                       = emailFromEditor.Text.Trim();
            rrCfg.Smtp.Password                        = smtpPasswordEditor.Text.Trim();
            rrCfg.Smtp.SmtpAuth                        = Convert.ToInt32(authMethodCombo.Value);
            rrCfg.Smtp.RequireSecureConnection         = secureConnectionCheck.Checked;
        }
        #endregion

        #region Path
        // Paths are written whether or not any configuration type is enabled.
        rrCfg.Path.Labels = labelsFolderText.Text;
        rrCfg.Path.Receipts = receiptsText.Text;
        rrCfg.Path.Pictures = picText.Text;
        rrCfg.Path.Reports = folderPathEditor.Text;
        rrCfg.Path.ActiveReports = folderPathText.Text;

        #endregion

        #region Templates
        if (rrCfg.IsTypeEnabled(rrappConfigurationType.Templates))
        {
            rrCfg.Templates.POrder          = purchaseOrderTemplatePath.Text;
            rrCfg.Templates.POReceive       = invTransText.Text;
            rrCfg.Templates.InvTransfer     = inventoryTransferTemplatePath.Text;
            rrCfg.Templates.TransReceive    = accStateText.Text;
            rrCfg.Templates.AccStatement    = accountStatementTemplatePath.Text;
        }
        #endregion

        #region Offline
        if (rrCfg.IsTypeEnabled(rrappConfigurationType.Templates))
        {
            rrCfg.Offline.ServerName = offlineTimeoutText.Text ;
            rrCfg.Offline.Database = offlinePasswordText.Text ;
            // As with the primary database, the offline connection string becomes null when its
            // server, database or SQL user is missing.
            rrCfg.Offline.ConnetionString = BuildOfflineConnectionString();
            // An empty timeout editor stores 0; otherwise its text is parsed as an integer.
            rrCfg.Offline.ConnectionTimeout = numericValueEditor.Value.ToString() == "" ? 0 : Convert.ToInt32(numericValueEditor.Text);
        }
        #endregion
    }
    #endregion

    #region Events

    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Gets the database connect string. </summary>
    /// <returns>    The database connect string. </returns>
    ///-------------------------------------------------------------------------------------------------
    private string BuildDatabaseConnectionString()
    {
        // Builds the primary connection string from the Database tab. It returns null unless the
        // server and the database are both filled and, when SQL authentication is chosen, a user
        // ID is present. For example, server "SRV" and database "Store1" with Windows
        // authentication give a string with Integrated Security=True and Application Name
        // "RMHADM_Store1".
        bool connectable = false;
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
        builder.DataSource      = primaryServerText.Text;
        builder.InitialCatalog  = this.primaryDatabaseText.Text;
        builder.ApplicationName = "RMHADM_" + this.primaryDatabaseText.Text;
        // Connectability is judged before authentication is applied; the SQL authentication branch
        // below can only turn it off.
        connectable             = !string.IsNullOrEmpty(builder.DataSource) && !string.IsNullOrEmpty(builder.InitialCatalog);
        builder.IntegratedSecurity = winAuthRadio.Checked;
        if (!builder.IntegratedSecurity)
        {
            builder.UserID   = primaryPasswordText.Text;
            builder.Password = primaryUserText.Text;
            // An empty timeout box gives ConnectTimeout 0, which SqlClient treats as waiting
            // without limit. Non-numeric text throws FormatException.
            builder.ConnectTimeout = (string.IsNullOrEmpty(primaryTimeoutEditor.Text) ? 0 : Convert.ToInt32(primaryTimeoutEditor.Text));

            if (string.IsNullOrEmpty(builder.UserID))
                connectable = false;
        }

        if (!connectable)
            return null;

        return builder.ConnectionString;
    }

    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Gets the offline connection string. </summary>
    /// <returns>    The offline connect string. </returns>
    ///-------------------------------------------------------------------------------------------------
    private string BuildOfflineConnectionString()
    {
        // Follows the same null rules as BuildDatabaseConnectionString, for the offline database.
        // No application name or timeout is put into this string; the offline timeout is saved as
        // its own setting.
        bool _connectable = false;
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
        builder.DataSource = offlineTimeoutText.Text;
        builder.InitialCatalog = this.offlinePasswordText.Text;
        _connectable = !string.IsNullOrEmpty(builder.DataSource) && !string.IsNullOrEmpty(builder.InitialCatalog);

        builder.IntegratedSecurity = offlineWinRadio.Checked;
        if (!builder.IntegratedSecurity)
        {
            builder.UserID = offlineUserText.Text;
            builder.Password = offlineServerText.Text;
            if (string.IsNullOrEmpty(builder.UserID))
                _connectable = false;
        }
        if (!_connectable)
            return null;
        return builder.ConnectionString;

    }

    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Authentication check box changed. </summary>
    /// <param name="sender"> Source of the event. </param>
    /// <param name="e">      Event information. </param>
    ///-------------------------------------------------------------------------------------------------
    private void OnIntegratedSecurityChanged(object sender, EventArgs e)
    {
        // The credential boxes are disabled while Windows authentication is chosen. Their text is
        // kept, but BuildDatabaseConnectionString ignores it in that case.
        if (winAuthRadio.Checked)
        {
            primaryPasswordText.Enabled = false;
            primaryUserText.Enabled = false;
        }
        else
        {
            primaryPasswordText.Enabled = true;
            primaryUserText.Enabled = true;
        }
    }
    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Database connection test. </summary>
    /// <param name="sender"> Source of the event. </param>
    /// <param name="e">      Event information. </param>
    ///-------------------------------------------------------------------------------------------------
    private void OnTestConnectionClick(object sender, EventArgs e)
    {
        try
        {
            // The string is rebuilt from the current controls, so unsaved edits are what gets
            // tested. It is null when the server, the database or the SQL user is missing.
            Helper.TestConnection(BuildDatabaseConnectionString());
            MessageBox.Show(AppResource.MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        catch (SqlException)
        {
            // Any SqlException, whatever its error number, is reported with the invalid user name
            // or password message. Other exceptions, including a FormatException from the timeout
            // box, show their own message.
            DialogHelper.ShowError(AppResource.INVALID_USERNAME_PASSWORD);
        }
        catch (Exception ex)
        {
            DialogHelper.ShowError(ex.Message);
        }
    }

 

    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Gets the store logo folder. </summary>
    /// <returns>    The store logo folder. </returns>
    ///-------------------------------------------------------------------------------------------------
    public static  string GetApplicationDirectory()
    {
        // Builds the path by appending "Pictures" to the executable's full path and then removing
        // "<name>.exe\". For example, "C:\App\Tool.exe" becomes "C:\App\Tool.exe\Pictures" and
        // then "C:\App\Pictures". The removal matches the text exactly and is case-sensitive.
        string path = Path.Combine(System.Reflection.Assembly.GetEntryAssembly().Location, "Pictures");
        string name = System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ".exe\\";
        return path.Replace(name, "");
    }


    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Select store logo image path. </summary>
    /// <param name="sender"> Source of the event. </param>
    /// <param name="e">      Event information. </param>
    ///-------------------------------------------------------------------------------------------------
    private void OnPictureBrowseClick(object sender, EditorButtonEventArgs e)
    {
        string initFolder;
        // The filter holds five description/pattern pairs. ShowOpenFileDialog sets FilterIndex to
        // 2, so the dialog opens on the GIF pair.
        string filter = "Bitmap Files (*.bmp)|*.bmp|" +
                        "GIF Files (*.gif)|*.gif|" +
                        "TIFF Files (*.tif)|*.tif|" +
                        "JPEG Files(*.jpg)|*.jpg|" +
                        "All files (*.*)|*.*";
        if (receiptText.Text == "")
            initFolder = GetApplicationDirectory() + "Pictures\\";
        else
            initFolder = receiptText.Text;

        string folder = "";

        // The dialog title is "Pictures". An empty result, from cancelling or from an error,
        // leaves the current text unchanged.
        folder = ShowOpenFileDialog(filter, initFolder, "Pictures");
        if (!string.IsNullOrEmpty(folder))
            receiptText.Text = folder;
        return;

    }

    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Image file path. </summary>
    /// <param name="filter">     Specifies the filter. </param>
    /// <param name="file">       The file. </param>
    /// <param name="datapath">   The dialog title. </param>
    /// <returns>    The selected file, or an empty string. </returns>
    ///-------------------------------------------------------------------------------------------------
    public string ShowOpenFileDialog(string filter, string file, string datapath)
    {
        string _file;
        try
        {
            // The dialog opens in the directory part of the file argument with the name, minus its
            // extension, pre-filled. For example, "C:\Logos\store.bmp" opens in "C:\Logos" with
            // "store" in the name box. The method returns the full chosen path, or "" on cancel or
            // after showing an exception message.
            OpenFileDialog dialog   = new OpenFileDialog();
            if (!string.IsNullOrEmpty(datapath))
                dialog.Title            = datapath;
            else
                dialog.Title = "Open";
            dialog.Filter           = filter;
            // FilterIndex is one-based, so 2 selects the second description/pattern pair in the
            // filter.
            dialog.FilterIndex      = 2;
            dialog.InitialDirectory = Path.GetDirectoryName(file);
            dialog.FileName         = Path.GetFileNameWithoutExtension(file);
            if (dialog.ShowDialog() == DialogResult.OK)
                _file = dialog.FileName;
            else
                _file = "";
        }
        catch (Exception ex)
        {
            DialogHelper.ShowError(ex.Message);
            _file = "";
        }
        return _file;

    }

    ///-------------------------------------------------------------------------------------------------
    /// <summary>    Folder browse event. </summary>
    /// <param name="description"> Label holding the dialog description. </param>
    /// <param name="path">        Full pathname of the folder. </param>
    /// <returns>    true if it succeeds, false if it fails. </returns>
    ///-------------------------------------------------------------------------------------------------
    public bool ShowFolderBrowseDialog(Label description,string path)
    {
        // Only reports whether the user confirmed; the chosen folder stays in
        // folderBrowser.SelectedPath for the caller to read. The label's text becomes the dialog
        // description, and any exception is shown and returned as false.
        bool success = false;
        try
        {
            folderBrowser.Description = description.Text;
            folderBrowser.SelectedPath = path;
            if (folderBrowser.ShowDialog() == DialogResult.OK)
                success = true;
            else
                success = false;
        }
        catch (Exception ex)
        {
            DialogHelper.ShowError(ex.Message);
            success = false;
        }
        return success;
    }
    #endregion

    private void OnLabelsBrowseClick(object sender, EditorButtonEventArgs e)
    {
        // The shared folderBrowser gets this field's description and current path every time, so a
        // previous browse for another field does not carry over.
        folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
        folderBrowser.SelectedPath = labelsFolderText.Text;

        // Cancelling leaves the field unchanged; only OK copies the chosen folder back.
        if (folderBrowser.ShowDialog() != DialogResult.OK)
            return;
        labelsFolderText.Text = folderBrowser.SelectedPath;
    }

    private void OnReceiptsBrowseClick(object sender, EditorButtonEventArgs e)
    {
        // Uses the same reseed-then-confirm pattern as the labels browse, here for the receipts
        // folder field.
        folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
        folderBrowser.SelectedPath = receiptsText.Text;

        if (folderBrowser.ShowDialog() != DialogResult.OK)
            return;
        receiptsText.Text = folderBrowser.SelectedPath;
    }

    private void OnPicturesFolderBrowseClick(object sender, EditorButtonEventArgs e)
    {
        // Uses the same reseed-then-confirm pattern, here for the pictures folder field;
        // cancelling keeps the current text.
        folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
        folderBrowser.SelectedPath = picText.Text;

        if (folderBrowser.ShowDialog() != DialogResult.OK)
            return;
        picText.Text = folderBrowser.SelectedPath;
    }
}
