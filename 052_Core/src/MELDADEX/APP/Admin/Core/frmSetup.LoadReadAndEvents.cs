/*
 * Moves setup values between an rrappConfiguration object and the controls of the setup form, and
 * handles the form's test and browse buttons. LoadForm copies each configuration section into its
 * controls and ReadForm writes the controls back. Both check rrappconf.Enabled for the database,
 * client, server, register, SMTP and templates sections, with the offline database under the
 * templates flag, while file paths are handled whatever the flags. GetConnectionString and
 * GetConnectionStringOffline rebuild the main and offline SQL connection strings from the controls
 * and return null when a required field is empty. ReadForm stores that result, and the test
 * buttons pass it to DB.Helper. Browse buttons go through FileDialog or the shared folderBrowser
 * component and replace a text box only when the user picks something.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Text;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using MELDADEX.APP.Admin.Core;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.Core.Services;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms.Common;
using MELDADEX.APP.DB.Services.Locators;
using MELDADEX.APP.Resources;
using MELDADEX.Framework.Shared.Contracts;

namespace MELDADEX.APP.Admin.Core
{
    internal partial class frmSetup : Form
    {
      
        //the initial excep mode
        ExceptionModeEnum exmOld;


        private void EnableTabs()
        {
            // Only Connect mode changes anything: the first tab is enabled, selected and titled
            // Connect, and tabs 1 to 9 are hidden by position. The tab control must therefore hold
            // at least ten tabs, or the indexing throws. For any other TabParam the tabs keep what
            // LoadForm set by key.
            if (TabParam == rrConnectConfigureParam.Connect )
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
        /// Fills the controls section by section. Each section except the file paths is skipped
        /// when its Enabled flag is off, and its controls keep their earlier contents then. Any
        /// exception stops the filling at that point, so later sections stay unfilled.
        /// </summary>
        public void LoadForm(rrappConfiguration rrappconf)
        {
            try
            {
                _db = rrappconf.Database;
                RibbonGroup oRibbon = new RibbonGroup("MASK", "Mask");

                // Visibility is set by tab key first; EnableTabs then works by tab index and, in
                // Connect mode, hides tabs 1 to 9 whatever their key.
                ultraTab.Tabs["FP"].Visible = true;
                ultraTab.Tabs["SV"].Visible = false;
                ultraTab.Tabs["CN"].Visible = false;
                ultraTab.Tabs["EX"].Visible = false;

                EnableTabs();

                // exmOld keeps the exception mode as loaded, apart from the combo that ReadForm
                // reads back.
                exmOld = rrappconf.General.ExceptionMode;

                cmbExcep.Value = exmOld;

                string strLocation = string.Empty;
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");

                if (rrappconf.Enabled(rrappConfigurationType.Database))
                {
                    // Windows authentication is offered whenever the database section is enabled;
                    // SQL authentication is enabled here only when the stored string does not use
                    // integrated security.
                    optWinAuth.Enabled = true;

                    if (rrappconf.Database.IsDefined)
                    {
                        // The server and database boxes come from the parsed connection string,
                        // not from Database.Server and Database.Name. For example, "Data
                        // Source=srv;Initial Catalog=shop;Integrated Security=True" gives server
                        // srv, database shop and the Windows option checked.
                        var connStrBuilder = new SqlConnectionStringBuilder(rrappconf.Database.ConnectionString);
                        txtDbServer.Text = connStrBuilder.DataSource;
                        txtDatabase.Text = connStrBuilder.InitialCatalog;
                        if(optWinAuth.Enabled && connStrBuilder.IntegratedSecurity)
                        {
                            optWinAuth.Checked=true;
                        }
                        else
                        {
                            // User, password and timeout are filled only for SQL authentication;
                            // with integrated security these boxes keep their earlier text.
                            optSqlAuth.Checked = true;
                            optSqlAuth.Enabled = true;
                            txtUser.Text = connStrBuilder.UserID;
                            txtPassword.Text = connStrBuilder.Password;
                            txtTimeOutConn.Text = Convert.ToString(connStrBuilder.ConnectTimeout);
                        }
                    }
                    else if(optWinAuth.Enabled)
                    {
                        // With no stored database definition the form defaults to Windows
                        // authentication.
                        optWinAuth.Checked = true;
                    }
                    else
                    {
                        optSqlAuth.Checked = true;
                    }
                }

                //Client settings
                if (rrappconf.Enabled(rrappConfigurationType.Client))
                {
                    // Host, port, transport and SPN come straight from the connection section; the
                    // same host and port controls feed the TCP test in cmdTest2_Click.
                    txtCnServer.Text = rrappconf.Connection.Host;
                    numPortNumber.Value = rrappconf.Connection.Port;
                    cmbTransport.Value = rrappconf.Connection.Transport;
                    txtSPN.Text = rrappconf.Connection.SPN;
                }

                //Server settings
                if (rrappconf.Enabled(rrappConfigurationType.Server))
                {
                    // Server values are shown without checks; ReadForm converts the numeric
                    // editors back with Convert.ToInt32.
                    txtIPServer.Text = rrappconf.Server.Host;
                    numSession.Value = rrappconf.Server.MaxSessions;
                    chkLocal.Checked = rrappconf.Server.LocalEnabled;
                    numPortLocal.Value = rrappconf.Server.LocalPort;
                    chkTcp.Checked = rrappconf.Server.TcpEnabled;
                    numPortTcp.Value = rrappconf.Server.TcpPort;
                    numPortSys.Value = rrappconf.Server.SysPort;
                }

                //store setting
                if (rrappconf.Enabled(rrappConfigurationType.Regsiter))
                {
                    // A register number of zero or below is shown as 1, so ReadForm saves 1 unless
                    // the user changes it.
                    if (rrappconf.Register.Number > 0)
                    {
                        txtRegNumber.Text = rrappconf.Register.Number.ToString();
                    }
                    else
                    {
                        txtRegNumber.Text = "1";
                    }

                    if (string.IsNullOrEmpty(rrappconf.Register.StoreLogo))
                    {
                        // An empty logo path falls back to the Pictures folder beside the
                        // executable plus a backslash, for example C:\App\Pictures\ for
                        // C:\App\Shop.exe.
                        txtStoreLogo.Text = GetApplicationPath() + @"\";
                    }
                    else
                    {
                        txtStoreLogo.Text = rrappconf.Register.StoreLogo;
                    }

                    if (string.IsNullOrEmpty(rrappconf.Register.StorePicture))
                    {
                        txtPicture.Text = "";
                    }
                    else
                    {
                        txtPicture.Text = rrappconf.Register.StorePicture;
                    }

                    if (string.IsNullOrEmpty(rrappconf.Register.Language))
                    {
                        // en-US is the fallback culture name when no language is stored.
                        cmbLanguage.Value = "en-US";
                    }
                    else
                    {
                        cmbLanguage.Value = rrappconf.Register.Language;
                    }
                }


           

                    //smtp

                if (rrappconf.Enabled(rrappConfigurationType.Smtp))
                {
                    if (rrappconf.Smtp.UseEReceipt)
                    {
                        chkEReceipt.Checked = true;
                    }
                    else
                    {
                        chkEReceipt.Checked = false;
                    }

                    // Host, user name, subject, sender and password are written only when
                    // non-empty, so an empty stored value leaves whatever the text box already
                    // held.
                    if (!string.IsNullOrEmpty(rrappconf.Smtp.SmtpHost))
                    {
                        txtSmtpHost.Text = rrappconf.Smtp.SmtpHost;
                    }

                    // The port is always written, so an unset port shows as 0.
                    txtSmtpPort.Text = rrappconf.Smtp.SmtpPort.ToString();

                    if (!string.IsNullOrEmpty(rrappconf.Smtp.UserName))
                    {
                        txtSmtpUserName.Text = rrappconf.Smtp.UserName;
                    }

                    if (!string.IsNullOrEmpty(rrappconf.Smtp.EmailSubject))
                    {
                        txtEmailSub.Text = rrappconf.Smtp.EmailSubject;
                    }
                    if (!string.IsNullOrEmpty(rrappconf.Smtp.EmailFrom))
                    {
                        txtSmtpEmailFrom.Text = rrappconf.Smtp.EmailFrom;
                    }
                    if (!string.IsNullOrEmpty(rrappconf.Smtp.Password))
                    {
                        txtSmtpPassword.Text = rrappconf.Smtp.Password;
                    }
                    // The combo starts at the stored SmtpAuth, and ReadForm saves its integer value.
                    cmbAuth.Value = (SmtpAuthenticationMethod)rrappconf.Smtp.SmtpAuth;

                    if (rrappconf.Smtp.RequireSecureConnection)
                    {
                        chkReqSecureConnection.Checked = true;
                    }
                    else
                    {
                        chkReqSecureConnection.Checked = false;
                    }
                }

                //print setting
                if (!string.IsNullOrEmpty(rrappconf.Path.Labels))
                {
                    txtLabel.Text = rrappconf.Path.Labels;
                }
                else
                {
                    // An empty stored path falls back to a folder under the application base
                    // directory, for example base C:\App\ gives C:\App\Labels. Receipts, pictures,
                    // reports and active reports follow the same pattern. These paths are loaded
                    // whatever the Enabled flags say.
                    txtLabel.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Labels");
                }

                if (!string.IsNullOrEmpty(rrappconf.Path.Receipts))
                {
                    txtReceipts.Text = rrappconf.Path.Receipts;
                }
                else
                {
                    txtReceipts.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Receipts");
                }


                if (!string.IsNullOrEmpty(rrappconf.Path.Pictures))
                {
                    txtPictures.Text = rrappconf.Path.Pictures;
                }
                else
                {
                    txtPictures.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pictures");
                }

                if (!string.IsNullOrEmpty(rrappconf.Path.Reports))
                {
                    txtReports.Text = rrappconf.Path.Reports;
                }
                else
                {
                    txtReports.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");
                }

                if (!string.IsNullOrEmpty(rrappconf.Path.ActiveReports))
                {
                    txtActiveReport.Text = rrappconf.Path.ActiveReports;
                }
                else
                {
                    txtActiveReport.Text = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports");
                }
              
                //Document settings
                if (rrappconf.Enabled(rrappConfigurationType.Templates))
                {
                    // Template paths are shown as stored, including empty ones; the browse
                    // handlers supply a default start folder when a box is empty.
                    txtPOrder.Text = rrappconf.Templates.POrder;
                    txtPOReceive.Text = rrappconf.Templates.POReceive;
                    txtInvTrans.Text = rrappconf.Templates.InvTransfer;
                    txtTranReceive.Text = rrappconf.Templates.TransReceive;
                    txtAccStatment.Text = rrappconf.Templates.AccStatement;
                }

                #region Offline Settings
                if (rrappconf.Enabled(rrappConfigurationType.Templates))
                {
                    // Only the authentication choice and credentials come from the parsed offline
                    // string; server, database and timeout come from their own fields.
                    if (rrappconf.Offline.IsDefined)
                    {
                        var builder = new SqlConnectionStringBuilder(rrappconf.Offline.ConnetionString);

                        // rdbWinAuth.Enabled is read as the control already has it. If it is
                        // disabled, SQL authentication is checked even for an integrated-security
                        // string.
                        if (rdbWinAuth.Enabled && builder.IntegratedSecurity)
                        {
                            rdbWinAuth.Checked = true;
                        }
                        else
                        {
                            rdbSqlAuth.Checked = true;
                            rdbSqlAuth.Enabled = true;
                            txtOffUname.Text = builder.UserID;
                            txtOffPwd.Text = builder.Password;
                        }
                    }
                    else if(rdbWinAuth.Enabled)
                    {
                        rdbWinAuth.Checked = true;
                    }
                    else
                    {
                        rdbSqlAuth.Checked = true;
                    }
                    txtOffServer.Text = rrappconf.Offline.ServerName;
                    txtOffDb.Text = rrappconf.Offline.Database;
                    // ReadForm turns an empty timeout box back into 0.
                    txtOffTimeout.Text = rrappconf.Offline.ConnectionTimeout.ToString();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Only the message is shown; controls already filled keep their values and the
                // rest are left untouched.
                Dialog.HandleError(ex.Message);
            }
        }



        #region Read Form
        /// <summary>
        /// Writes the controls back into rrappconf with the same Enabled checks as LoadForm, except
        /// that the exception mode and file paths are always written. Nothing is caught here. A
        /// FormatException from Convert.ToInt32 on non-numeric text reaches the caller after
        /// earlier sections have already been updated.
        /// </summary>
        public void ReadForm(rrappConfiguration rrappconf)
        {
            // General Setting 
            rrappconf.General.ExceptionMode = (ExceptionModeEnum)cmbExcep.Value;

              
            if(rrappconf.Enabled(rrappConfigurationType.Database))
            {
                // Server and name are stored in their own fields and again inside the rebuilt
                // connection string.
                rrappconf.Database.Server = txtDbServer.Text;
                rrappconf.Database.Name = txtDatabase.Text;

                // GetConnectionString returns null when server or database is empty, or when the
                // user name is empty under SQL authentication, and that null is stored as is.
                rrappconf.Database.ConnectionString = GetConnectionString();
            }
            if(rrappconf.Enabled(rrappConfigurationType.Client))
            {
                rrappconf.Connection.Host = txtCnServer.Text;
                // These writes mirror LoadForm's client block; Convert.ToInt32 turns the numeric
                // editor's boxed value into the stored port.
                rrappconf.Connection.Port = Convert.ToInt32(numPortNumber.Value);
                rrappconf.Connection.Transport = (EndpointTransportEnum)cmbTransport.Value;
                rrappconf.Connection.SPN = txtSPN.Text;
            }
            if (rrappconf.Enabled(rrappConfigurationType.Server))
            {
                rrappconf.Server.Host = txtIPServer.Text;
                rrappconf.Server.MaxSessions = Convert.ToInt32(numSession.Value);
                rrappconf.Server.LocalEnabled = chkLocal.Checked;
                rrappconf.Server.LocalPort = Convert.ToInt32(numPortLocal.Value);
                rrappconf.Server.TcpEnabled = chkTcp.Checked;
                rrappconf.Server.TcpPort = Convert.ToInt32(numPortTcp.Value);
                rrappconf.Server.SysPort = Convert.ToInt32(numPortSys.Value);
            }
            
            // The register number is 0 when the editor's value prints as empty; otherwise the box
            // text is parsed, so 12 is stored as 12 and non-numeric text throws.
            if (rrappconf.Enabled(rrappConfigurationType.Regsiter))
            {
                //Store Details setting

                rrappconf.Register.Number = ((object)txtRegNumber.Value).ToString() == ""
                                                        ? 0
                                                        : Convert.ToInt32(txtRegNumber.Text);

                // With no selected language item an empty string is saved, which LoadForm later
                // shows as en-US.
                rrappconf.Register.Language = (object)cmbLanguage.SelectedItem == null ? "" : Convert.ToString(cmbLanguage.Value);


                // Logo and picture paths are saved exactly as typed, including any trailing
                // backslash LoadForm added.
                rrappconf.Register.StoreLogo = txtStoreLogo.Text;
                rrappconf.Register.StorePicture = txtPicture.Text;
            }
           
            //Email / Smtp setting
            if (rrappconf.Enabled(rrappConfigurationType.Smtp))
            {
                rrappconf.Smtp.UseEReceipt = chkEReceipt.Checked;
                // Text fields are trimmed before saving, so " smtp1 " is stored as smtp1; the port
                // is 0 when its box is empty.
                rrappconf.Smtp.SmtpHost = txtSmtpHost.Text.Trim();
                rrappconf.Smtp.SmtpPort = string.IsNullOrEmpty(txtSmtpPort.Text) ? 0 : Convert.ToInt32(txtSmtpPort.Text.Trim());
                rrappconf.Smtp.UserName = txtSmtpUserName.Text.Trim();
                rrappconf.Smtp.EmailSubject = txtEmailSub.Text.Trim();
                rrappconf.Smtp.EmailFrom = txtSmtpEmailFrom.Text.Trim();
                rrappconf.Smtp.Password = txtSmtpPassword.Text.Trim();
                // The authentication combo's enum value is stored as its integer, which LoadForm
                // casts back.
                rrappconf.Smtp.SmtpAuth = Convert.ToInt32(cmbAuth.Value);
                rrappconf.Smtp.RequireSecureConnection = chkReqSecureConnection.Checked;
            }

           

            // File Printing Setting
            rrappconf.Path.Labels = txtLabel.Text;
            // Paths are written exactly as shown, including the defaults LoadForm filled in.
            rrappconf.Path.Receipts = txtReceipts.Text;
            rrappconf.Path.Pictures = txtPictures.Text;
            rrappconf.Path.Reports = txtReports.Text;
            rrappconf.Path.ActiveReports = txtActiveReport.Text;

            if (rrappconf.Enabled(rrappConfigurationType.Templates))
            {
                rrappconf.Templates.POrder = txtPOrder.Text;
                rrappconf.Templates.POReceive = txtPOReceive.Text;
                rrappconf.Templates.InvTransfer = txtInvTrans.Text;
                rrappconf.Templates.TransReceive = txtTranReceive.Text;
                rrappconf.Templates.AccStatement = txtAccStatment.Text;
            }

            // Offline Setting
            if (rrappconf.Enabled(rrappConfigurationType.Templates))
            {
                rrappconf.Offline.ServerName = txtOffServer.Text;
                // Offline values are written under the same flag that LoadForm reads them. Server
                // and database are stored in their own fields as well as inside the connection string.
                rrappconf.Offline.Database = txtOffDb.Text;
                // The rebuilt offline string is null when required fields are empty. The offline
                // timeout is not part of the string and is stored separately below.
                rrappconf.Offline.ConnetionString = GetConnectionStringOffline();
                rrappconf.Offline.ConnectionTimeout = ((object)txtOffTimeout.Value).ToString() == ""
                                                           ? 0
                                                           : Convert.ToInt32(txtOffTimeout.Text);
            }
            
        }
        #endregion

        /// <summary>
        /// Builds the main connection string from the controls. It is valid only when server and
        /// database are both non-empty and, under SQL authentication, the user name as well;
        /// otherwise null is returned. Example: server srv, database shop and the Windows option
        /// give Integrated Security=True and Application Name=RMHADM_shop.
        /// </summary>
        private string GetConnectionString()
        {
            var builder = new SqlConnectionStringBuilder();

            builder.DataSource = txtDbServer.Text;
            builder.InitialCatalog = txtDatabase.Text;
            builder.ApplicationName = "RMHADM_" + txtDatabase.Text;
            bool isValid = !string.IsNullOrEmpty(builder.DataSource) && !string.IsNullOrEmpty(builder.InitialCatalog);

            // Under Windows authentication no user, password or timeout is added, so the builder's
            // default connect timeout applies.
            builder.IntegratedSecurity = optWinAuth.Checked;
            if (!builder.IntegratedSecurity)
            {
                builder.UserID = txtUser.Text;
                builder.Password = txtPassword.Text;
                // An empty timeout box becomes Connect Timeout=0 in the string.
                builder.ConnectTimeout = (string.IsNullOrEmpty(txtTimeOutConn.Text) ? 0 : Convert.ToInt32(txtTimeOutConn.Text));
                if (string.IsNullOrEmpty(builder.UserID))
                {
                    isValid = false;
                }
            }

            if (!isValid)
            {
                return null;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// Follows the same validity rules as GetConnectionString for the offline database, but
        /// with no application name and no timeout in the string.
        /// </summary>
        private string GetConnectionStringOffline()
        {
            var builder = new SqlConnectionStringBuilder();

            builder.DataSource = txtOffServer.Text;
            builder.InitialCatalog = txtOffDb.Text;
            bool isValid = !string.IsNullOrEmpty(builder.DataSource) && !string.IsNullOrEmpty(builder.InitialCatalog);

            builder.IntegratedSecurity =  rdbWinAuth.Checked;
            if (!builder.IntegratedSecurity)
            {
                builder.UserID = txtOffUname.Text;
                builder.Password = txtOffPwd.Text;
                if (string.IsNullOrEmpty(builder.UserID))
                {
                    isValid = false;
                }
            }

            if (!isValid)
            {
                return null;
            }
            return builder.ConnectionString;
        }

        #region GUI Events
        /// <summary>
        /// Shared handler for the authentication options: the user and password boxes are enabled
        /// only for SQL authentication. The timeout box stays enabled either way, though
        /// GetConnectionString uses it only for SQL authentication.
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

        /// <summary>
        /// Tests the main database with the connection details as currently typed, not the saved
        /// ones. A SqlException is reported as a wrong user name or password; any other exception
        /// shows its own message.
        /// </summary>
        private void cmdTest_Click(object sender, EventArgs e)
        {
            try
            {
                MELDADEX.APP.DB.Helper.TestConnection(GetConnectionString());
                MessageBox.Show(AppResource.MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
            catch (SqlException)
            {
                Dialog.HandleError(AppResource.INVALID_USERNAME_PASSWORD);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// The TcpClient constructor connects at once, so reaching the success message means the
        /// host accepted a connection on that port. The client is disposed, closing the connection,
        /// once the message box closes. A refused or unreachable host lands in the general catch.
        /// </summary>
        private void cmdTest2_Click(object sender, EventArgs e)
        {
            try
            {
                using (TcpClient client = new TcpClient(txtCnServer.Text, Convert.ToInt32(numPortNumber.Value)))
                {
                    MessageBox.Show(AppResource.MSG_PORT_ACCESS, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }
            catch (SqlException)
            {
                Dialog.HandleError(AppResource.INVALID_USERNAME_PASSWORD);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }
        }

        private void cmdSecurrity_Click(object sender, EventArgs e)
        {
            try
            {
                // The security form gets the server and database as currently typed, not the saved
                // values, and is disposed after its modal dialog closes.
                using (frmSecurity secuForm = new frmSecurity())
                {
                    secuForm.LoadForm(txtDbServer.Text,txtDatabase.Text);
                    secuForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }
        }

        /// <summary>
        /// Builds a path to the Pictures folder beside the entry executable. For C:\App\Shop.exe,
        /// combining gives C:\App\Shop.exe\Pictures, and removing Shop.exe\ leaves C:\App\Pictures
        /// with no trailing backslash. The removal happens only when the file is named after the
        /// assembly with an .exe extension.
        /// </summary>
        public static string GetApplicationPath()
        {
            string appPath = Path.Combine(Assembly.GetEntryAssembly().Location, "Pictures");
            string fileName = Assembly.GetEntryAssembly().GetName().Name + ".exe" + @"\";

            return appPath.Replace(fileName, "");
        }

        private void txtStoreLogo_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            // Filters come in display|pattern pairs; FileDialog makes the second pair, GIF here,
            // the initial filter.
            string filterString = "Bitmap Files (*.bmp)|*.bmp" +
                                   "|GIF Files (*.gif)|*.gif" +
                                   "|TIFF Files (*.tif)|*.tif" +
                                   "|JPEG Files(*.jpg)|*.jpg" +
                                   "|All files (*.*)|*.*";
            string path;
            // An empty box starts the dialog from GetApplicationPath with Pictures\ appended;
            // otherwise it starts from the current logo path.
            if (txtStoreLogo.Text == "")
            {
                path = GetApplicationPath() + @"Pictures\";
            }
            else
            {
                path = txtStoreLogo.Text;
            }

            string result = "";

            result = FileDialog(filterString, path, "Pictures");


            // FileDialog returns an empty string on cancel or error, so the box keeps its old
            // value then.
            if (!string.IsNullOrEmpty(result))
            {
                txtStoreLogo.Text = result;
            }
        }

        /// <summary>
        /// Shows an open-file dialog seeded from path and returns the chosen full file name, or an
        /// empty string on cancel or exception. For C:\Logos\logo.bmp the dialog opens in C:\Logos
        /// with logo in the name box. For a path ending in a backslash, the name box is empty.
        /// </summary>
        public string FileDialog(string filterString, string path, string Title)
        {
            try
            {
                OpenFileDialog saveFileDialog = new OpenFileDialog();

                if (!string.IsNullOrEmpty(Title))
                {
                    saveFileDialog.Title = Title;
                }
                else
                {
                    saveFileDialog.Title = "Open";
                }

                saveFileDialog.Filter = filterString;
                // FilterIndex is one-based, so 2 picks the second pair in filterString.
                saveFileDialog.FilterIndex = 2;

                saveFileDialog.InitialDirectory = Path.GetDirectoryName(path);
                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(path);

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    return saveFileDialog.FileName;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Shows the shared folderBrowser with the label's text as description and txtBox as the
        /// starting folder, and returns true only on OK. The chosen folder stays in
        /// folderBrowser.SelectedPath for the caller to read.
        /// </summary>
        public bool FileBrowser(Label label, string txtBox)
        {
            try
            {
                folderBrowser.Description = label.Text;
                folderBrowser.SelectedPath = txtBox;

                if (folderBrowser.ShowDialog() == DialogResult.OK)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The folder handlers share the folderBrowser component and seed it with the box's current
        /// text; on cancel the box is left unchanged.
        /// </summary>
        private void txtLabel_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
            folderBrowser.SelectedPath = txtLabel.Text;

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                txtLabel.Text = folderBrowser.SelectedPath;
            }
        }

        private void txtReceipts_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
            folderBrowser.SelectedPath = txtReceipts.Text;

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                txtReceipts.Text = folderBrowser.SelectedPath;
            }
        }

        private void txtPictures_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
            folderBrowser.SelectedPath = txtPictures.Text;

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                txtPictures.Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Template pickers follow the logo picker's pattern: an empty box starts from
        /// GetApplicationPath with ReceiptTemplates\ appended. FilterIndex 2 makes the .rst
        /// template filter the initial one. A cancelled dialog leaves the box unchanged.
        /// </summary>
        private void txtPOrder_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            string filterString = "All files (*.*)|*.*" +
                                   "| Template Files (*.rst)|*.rst";
            string path;
            if (txtPOrder.Text == "")
            {
                path = GetApplicationPath() + @"ReceiptTemplates\";
            }
            else
            {
                path = txtPOrder.Text;
            }

            string result = "";

            result = FileDialog(filterString, path, "Purchase Order");


            if (!string.IsNullOrEmpty(result))
            {
                txtPOrder.Text = result;
            }
        }

        /// <summary>
        /// Same flow as the purchase order picker, with the dialog titled PO Receive.
        /// </summary>
        private void txtPOReceive_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            string filterString = "All files (*.*)|*.*" +
                                   "| Template Files (*.rst)|*.rst";
            string path;
            if (txtPOReceive.Text == "")
            {
                path = GetApplicationPath() + @"ReceiptTemplates\";
            }
            else
            {
                path = txtPOReceive.Text;
            }

            string result = "";

            result = FileDialog(filterString, path, "PO Receive");


            if (!string.IsNullOrEmpty(result))
            {
                txtPOReceive.Text = result;
            }
        }

        /// <summary>
        /// Same flow as the purchase order picker, with the dialog titled Inventory Transfer.
        /// </summary>
        private void txtInvTrans_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            string filterString = "All files (*.*)|*.*" +
                                   "| Template Files (*.rst)|*.rst";
            string path;
            if (txtInvTrans.Text == "")
            {
                path = GetApplicationPath() + @"ReceiptTemplates\";
            }
            else
            {
                path = txtInvTrans.Text;
            }

            string result = "";

            result = FileDialog(filterString, path, "Inventory Transfer");


            if (!string.IsNullOrEmpty(result))
            {
                txtInvTrans.Text = result;
            }
        }

        /// <summary>
        /// Same flow as the purchase order picker, with the dialog titled Transfer Receive.
        /// </summary>
        private void txtTranReceive_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            string filterString = "All files (*.*)|*.*" +
                                   "| Template Files (*.rst)|*.rst";
            string path;
            if (txtTranReceive.Text == "")
            {
                path = GetApplicationPath() + @"ReceiptTemplates\";
            }
            else
            {
                path = txtTranReceive.Text;
            }

            string result = "";

            result = FileDialog(filterString, path, "Transfer Receive");


            if (!string.IsNullOrEmpty(result))
            {
                txtTranReceive.Text = result;
            }
        }

        /// <summary>
        /// Same flow as the purchase order picker, with the dialog titled Account Statement.
        /// </summary>
        private void txtAccStatment_EditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            string filterString = "All files (*.*)|*.*" +
                                   "| Template Files (*.rst)|*.rst";
            string path;
            if (txtAccStatment.Text == "")
            {
                path = GetApplicationPath() + @"ReceiptTemplates\";
            }
            else
            {
                path = txtAccStatment.Text;
            }

            string result = "";

            result = FileDialog(filterString, path, "Account Statement");


            if (!string.IsNullOrEmpty(result))
            {
                txtAccStatment.Text = result;
            }
        }

        /// <summary>
        /// Runs the offline check with silent false, so success is reported as well as failure.
        /// </summary>
        private void btnTestDbConnection_Click(object sender, EventArgs e)
        {
            CheckDBDetails_Offline(false);
        }

        /// <summary>
        /// Test the database connection
        /// </summary>
        /// <returns></returns>
        private bool CheckDBDetails_Offline(bool silent = false)
        {
            // In silent mode a null or empty offline connection string counts as success, so an
            // unconfigured offline database passes. Otherwise the string goes through
            // TestConnection and then CheckDatabase, and a false from CheckDatabase shows a
            // message and returns false. The success message appears only when silent is false.
            try
            {
                string connectionString = GetConnectionStringOffline();
                if (silent && string.IsNullOrEmpty(connectionString))
                {
                    return true;
                }
                MELDADEX.APP.DB.Helper.TestConnection(connectionString);
                if (!MELDADEX.APP.DB.Helper.CheckDatabase(connectionString))
                {
                    // The caption strips & from the offline label text, the access-key marker that
                    // Windows Forms labels use.
                    MessageBox.Show(AppResource.SETUP_MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN + " " + AppResource.LBL_OFFLINE.Replace("&", ""), MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }
                if (!silent)
                {
                    MessageBox.Show(AppResource.MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN + " " + AppResource.LBL_OFFLINE.Replace("&", ""), MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                return true;
            }
            catch (InvalidOperationException)
            {
                // Each failure returns false with its own message: an InvalidOperationException
                // shows the authorization message, a SqlException the SQL service message, and
                // anything else its own text.
                MessageBox.Show(AppResource.INVALID_AUTHORIZATION_MSG1, AppResource.STORE_OPR_ADMIN + " " + AppResource.LBL_OFFLINE.Replace("&", ""), MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            catch (SqlException)
            {
                MessageBox.Show(AppResource.MSG_SQLSERVICE_CLOSE, AppResource.STORE_OPR_ADMIN + " " + AppResource.LBL_OFFLINE.Replace("&", ""), MessageBoxButtons.OK,
                                                                MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs CheckDBDetails with false, the same argument btnTestDbConnection_Click passes to
        /// the offline check.
        /// </summary>
        private void cmdTest1_Click(object sender, EventArgs e)
        {
            CheckDBDetails(false);
        }
        #endregion
    }
}
