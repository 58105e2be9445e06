/*
 * Event handlers and helpers for the configuration form. Browse buttons put a chosen template file
 * or folder into its text box, and the login radios and SMTP auth combo enable or disable the
 * matching fields. The verify buttons test the offline and main connection strings through Helper.
 * SaveConfiguration runs those same checks in silent mode, then the HQConfiguration, email,
 * exception-mode and server checks, and sets DialogResult OK only if every check passes. The SMTP
 * section rebuilds the shared smtpConnection field from the form and sends a test mail with it.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Admin.Core;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;

internal partial class AppConfigurationForm : Form
{
  #region Multi Drive Configuration

  /// <summary>
  /// Handles the Click event of the purchase order template browse button.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="Infragistics.Win.UltraWinEditors.EditorButtonEventArgs"/> instance containing the event data.</param>
  void BrowsePurchaseOrderTemplate(object sender, EditorButtonEventArgs e)
  {
    // Every template browse handler follows the same steps: start in the ReceiptTemplates folder
    // under the application directory when the box is empty, otherwise pass the box's current text
    // as the starting location, and write back only a non-empty result so a cancelled dialog
    // leaves the old path in place.
    string initialDir;
    string filename;
    // The filter string holds two pairs, with All files listed before the .rst template entry.
    string filter = "All files (*.*)|*.*| Template Files (*.rst)|*.rst";

    if (purchaseOrderTemplatePath.Text == "")
    {
      initialDir = GetApplicationDirectory() + @"ReceiptTemplates\";
    }
    else
    {
      initialDir = purchaseOrderTemplatePath.Text;
    }
    // The third argument is the caption shown for this template kind.
    filename = ShowOpenFileDialog(filter, initialDir, "Purchase Order");

    if (!string.IsNullOrEmpty(filename))
    {
      this.purchaseOrderTemplatePath.Text = filename;
    }
  }

  /// <summary>
  /// Handles the Click event of the PO receive template browse button.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="Infragistics.Win.UltraWinEditors.EditorButtonEventArgs"/> instance containing the event data.</param>
  void BrowsePoReceiveTemplate(object sender, EditorButtonEventArgs e)
  {
    string initialDir;
    string filename;
    string filter = "All files (*.*)|*.*| Template Files (*.rst)|*.rst";

    // Same steps as the purchase order handler, but the value is stored in invTransText.
    if (invTransText.Text == "")
    {
      initialDir = GetApplicationDirectory() + @"ReceiptTemplates\";
    }
    else
    {
      initialDir = invTransText.Text;
    }
    filename = ShowOpenFileDialog(filter, initialDir, "PO Receive");
    if (!string.IsNullOrEmpty(filename))
    {
      this.invTransText.Text = filename;
    }
  }

  /// <summary>
  /// Handles the Click event of the inventory transfer template browse button.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="Infragistics.Win.UltraWinEditors.EditorButtonEventArgs"/> instance containing the event data.</param>
  void BrowseInventoryTransferTemplate(object sender, EditorButtonEventArgs e)
  {
    string initialDir;
    string filename;
    string filter = "All files (*.*)|*.*| Template Files (*.rst)|*.rst";
    if (inventoryTransferTemplatePath.Text == "")
    {
      initialDir = GetApplicationDirectory() + @"ReceiptTemplates\";
    }
    else
    {
      initialDir = inventoryTransferTemplatePath.Text;
    }
    filename = ShowOpenFileDialog(filter, initialDir, "Inventory Transfer");
    if (!string.IsNullOrEmpty(filename))
    {
      this.inventoryTransferTemplatePath.Text = filename;
    }
  }

  /// <summary>
  /// Handles the Click event of the transfer receive template browse button.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="Infragistics.Win.UltraWinEditors.EditorButtonEventArgs"/> instance containing the event data.</param>
  void BrowseTransferReceiveTemplate(object sender, EditorButtonEventArgs e)
  {
    string initialDir;
    string filename;
    string filter = "All files (*.*)|*.*| Template Files (*.rst)|*.rst";

    // Same steps, with the value stored in accStateText.
    if (accStateText.Text == "")
    {
      initialDir = GetApplicationDirectory() + @"ReceiptTemplates\";
    }
    else
    {
      initialDir = accStateText.Text;
    }
    filename = ShowOpenFileDialog(filter, initialDir, "Transfer Receive");
    if (!string.IsNullOrEmpty(filename))
    {
      this.accStateText.Text = filename;
    }

  }

  /// <summary>
  /// Handles the Click event of the account statement template browse button.
  /// </summary>
  /// <param name="sender">The source of the event.</param>
  /// <param name="e">The <see cref="Infragistics.Win.UltraWinEditors.EditorButtonEventArgs"/> instance containing the event data.</param>
  void BrowseAccountStatementTemplate(object sender, EditorButtonEventArgs e)
  {
    string initialDir;
    string filename;
    string filter = "All files (*.*)|*.*| Template Files (*.rst)|*.rst";

    if (accountStatementTemplatePath.Text == "")
    {
      initialDir = GetApplicationDirectory() + @"ReceiptTemplates\";
    }
    else
    {
      initialDir = accountStatementTemplatePath.Text;
    }
    filename = ShowOpenFileDialog(filter, initialDir, "Account Statement");
    if (!string.IsNullOrEmpty(filename))
    {
      this.accountStatementTemplatePath.Text = filename;
    }

  }

  #endregion

  #region Events

  void OnVerifyDatabaseClick(object sender, EventArgs e)
  {
    // Passing false makes VerifyDatabaseConnection also show the success message, which
    // SaveConfiguration suppresses by passing true.
    VerifyDatabaseConnection(false);
  }

  void OnValidateRoleClick(object sender, EventArgs e)
  {
    // Interactive check, so a success message is shown as well as any failure.
    ValidateDatabaseRole(false);
  }

  void OnIntegratedLoginChanged(object sender, EventArgs e)
  {
    // Checking offlineWinRadio disables the server and user boxes and numericValueEditor, and
    // unchecking it enables all three. OnSqlLoginChanged sets the same two text boxes when its
    // radio changes, so their final state depends on which handler runs last.
    if (offlineWinRadio.Checked)
    {
      this.offlineServerText.Enabled = false;
      this.offlineUserText.Enabled = false;
      this.numericValueEditor.Enabled = false;
    }
    else
    {
      this.offlineServerText.Enabled = true;
      this.offlineUserText.Enabled = true;
      this.numericValueEditor.Enabled = true;
    }

  }

  void OnSqlLoginChanged(object sender, EventArgs e)
  {
    // Only the server and user boxes follow this radio; numericValueEditor is left as it is.
    if (offlineSqlRadio.Checked)
    {
      this.offlineServerText.Enabled = true;
      this.offlineUserText.Enabled = true;
    }
    else
    {
      this.offlineServerText.Enabled = false;
      this.offlineUserText.Enabled = false;
    }
  }

  #region Methods
  /// <summary>
  /// Security Check to SQL Express, validating the Username & Password entered by user against specified SQL Instance
  /// </summary>
  private bool VerifyDatabaseConnection(bool IsCreateDB = false)
  {
    // Returns true only when CheckDatabase passes, or in create mode when no offline connection
    // string is built. Every failure path shows its own message box before returning false, so
    // callers only need to stop.
    bool success = false;
    try
    {
      //if offline not configured, just ignore here...
      string connStr = this.BuildOfflineConnectionString();
      // In create mode, an empty offline string counts as success, so saving can go on without an
      // offline server.
      if (IsCreateDB && string.IsNullOrEmpty(connStr))
        return true;

      Helper.TestConnection(connStr);
      // TestConnection runs first, so a connection error reaches the catch blocks below before
      // CheckDatabase is called.
      if (!Helper.CheckDatabase(connStr))
      {
        // The dialog title joins the admin caption with the offline label minus its '&'
        // characters; removing the '&' keeps the menu mnemonic marker out of the title.
        MessageBox.Show(AppResource.SETUP_MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN + " " + AppResource.LBL_OFFLINE.Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        success = false;
      }
      else
      {
        // Create mode stays silent on success, so a save shows no extra message box.
        if (!IsCreateDB)
        {
          MessageBox.Show(AppResource.MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN + " " + AppResource.LBL_OFFLINE.Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        success = true;
      }
    }
    catch (InvalidOperationException)
    {
      // Each exception type maps to its own message: InvalidOperationException to the
      // authorization text, SqlException to the service text, and anything else to its raw
      // message.
      MessageBox.Show(AppResource.INVALID_AUTHORIZATION_MSG1, AppResource.STORE_OPR_ADMIN + " " + AppResource.LBL_OFFLINE.Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
      success = false;
    }
    catch (SqlException)
    {
      MessageBox.Show(AppResource.MSG_SQLSERVICE_CLOSE, AppResource.STORE_OPR_ADMIN + " " + AppResource.LBL_OFFLINE.Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
      success = false;
    }
    catch (Exception ex)
    {
      DialogHelper.ShowError(ex.Message);
      success = false;
    }
    return success;
  }

  /// <summary>
  /// Security Check to SQL Express, validating the Username & Password entered by user against specified SQL Instance
  /// </summary>
  private bool ValidateDatabaseRole(bool IsCreateDB = false)
  {
    // Same flow as VerifyDatabaseConnection but with the main connection string and a plain admin
    // title, plus a role membership check first.
    bool success = false;
    try
    {

      string connStr = this.BuildDatabaseConnectionString();
      // The role check runs before the empty-string shortcut, so a false result here returns at
      // once, with no message from this method, even in create mode.
      if (!Helper.ValidateRoleMember(connStr))
      {
        return false;
      }

      //if online not configured, just ignore here...
      if (IsCreateDB && string.IsNullOrEmpty(connStr))
        return true;

      Helper.TestConnection(connStr);
      if (!Helper.CheckDatabase(connStr))
      {
        MessageBox.Show(AppResource.SETUP_MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        success = false;
      }
      else
      {
        if (!IsCreateDB)
        {
          MessageBox.Show(AppResource.MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
        success = true;
      }
    }
    catch (InvalidOperationException)
    {
      MessageBox.Show(AppResource.INVALID_AUTHORIZATION_MSG1, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
      success = false;
    }
    catch (SqlException)
    {
      MessageBox.Show(AppResource.MSG_SQLSERVICE_CLOSE, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
      success = false;
    }
    catch (Exception ex)
    {
      DialogHelper.ShowError(ex.Message);
      success = false;
    }
    return success;
  }

  public static bool IsValidEmail(string strIn)
  {

    #region Regex Pattern And Validation
    string strRegex = "^([a-zA-Z0-9_\\-\\.\\+\\']+)@((\\[[0-9]{1,3}" +
          "\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\" +
          ".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
    Regex re = new Regex(strRegex);

    if (re.IsMatch(strIn))
    {
      return true;
    }
    else
    {
      // This static check shows its own warning on failure, so callers only move focus and return.
      MessageBox.Show(AppResource.MSG_VALIDEMAIL, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      return false;
    }

    #endregion
  }

  #endregion

  private void SaveConfiguration()
  {
    ExceptionModeEnum exceptionMode;

    // Both checks run in create mode: success messages are hidden, and an empty string for either
    // connection is skipped instead of failing.
    if (!ValidateDatabaseRole(true))
    {
      return;
    }

    if (!VerifyDatabaseConnection(true))
    {
      return;
    }

    string connStr = this.BuildDatabaseConnectionString();
    // The database field is replaced here as a side effect. This block is outside the try, so
    // exceptions from SqlDatabase or TableExists are not caught in this method.
    if (!string.IsNullOrEmpty(connStr))
    {
      database = new SqlDatabase(connStr);
      bool hqConfig = Helper.TableExists(database.DefaultScope, "HQConfiguration");

      // A database that has the HQConfiguration table stops the save with a not-supported message.
      if (hqConfig == true)
      {
        MessageBox.Show(AppResource.LBL_HQ_NOT_SUPPORTED, AppResource.STORE_OPR_ADMIN);
        return;
      }
    }
    try
    {
      // Empty email fields are allowed, and only non-empty ones must match IsValidEmail.
      if (!string.IsNullOrEmpty(emailToEditor.Text))
      {
        if (!IsValidEmail(this.emailToEditor.Text))
        {
          this.emailToEditor.Focus();
          return;
        }
      }
      if (!string.IsNullOrEmpty(this.emailFromEditor.Text))
      {
        if (!IsValidEmail(this.emailFromEditor.Text))
        {
          this.emailFromEditor.Focus();
          return;
        }
      }

      exceptionMode = (ExceptionModeEnum)exceptionModeCombo.Value;
      // The exception log target is verified only when the selected mode differs from the stored
      // exceptionMode field.
      if (exceptionMode != this.exceptionMode)
      {
        //validate exception log folder
        ExceptionHandler.Verify(exceptionMode);
      }

      // The two boxes must differ ignoring case when both are filled; otherwise focus goes back to
      // offlineTimeoutText and the save stops.
      if (this.offlineTimeoutText.Text != "" && this.primaryServerText.Text != "")
      {
        if (this.offlineTimeoutText.Text.ToLower() == this.primaryServerText.Text.ToLower())
        {
          MessageBox.Show(AppResource.VAL_FOR_SAME_SERVER, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
          this.offlineTimeoutText.Focus();
          return;
        }
      }

      // Reached only after every check passes. Setting DialogResult is what ends a form shown
      // modally, and a caught exception above leaves the form open.
      this.DialogResult = DialogResult.OK;

    }
    catch (Exception ex)
    {
      DialogHelper.ShowError(ex.Message);
    }

  }

  void HandleToolClick(object sender, ToolClickEventArgs e)
  {
    // Tool keys are matched exactly, and any other key does nothing.
    switch (e.Tool.Key)
    {
      case "Save And Close":
        this.SaveConfiguration();

        break;


      case "Exit":
        this.Close();
        break;

      // Save As does not run SaveConfiguration's checks. It only needs the save-as dialog to
      // return OK, then hands the new file name to configSavedCallback if one is set, then closes
      // this form with OK.
      case "SAVEAS":
        {
          using (frmConfigSaveAs f = new frmConfigSaveAs())
          {
            if (f.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
            {
              return;
            }
            if (this.configSavedCallback != null)
            {
              configSavedCallback(f.NewConfigFileName);
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;

          }
        }
        break;
    }
  }

  #region SMTP Settings

  void BuildSmtpConnection()
  {
    // A new connection object replaces the smtpConnection field on each call, so earlier settings
    // never carry over.
    smtpConnection = new rrSmtpConnection();

    smtpConnection.Credential = new NetworkCredential();

    // The combo value is cast directly, so it must hold a SmtpAuthenticationMethod.
    smtpConnection.Authentication = (SmtpAuthenticationMethod)authMethodCombo.Value;
    smtpConnection.Credential.UserName = this.smtpUserNameEditor.Text.Trim();
    smtpConnection.Credential.Password = this.smtpPasswordEditor.Text.Trim();
    smtpConnection.Credential.Domain = "";
    smtpConnection.EMail = this.emailToEditor.Text.Trim();
    smtpConnection.Host = this.smtpHostEditor.Text.Trim();
    // The port comes from smtpHostText. Non-numeric text throws FormatException, which
    // SendTestEmail catches and shows.
    smtpConnection.Port = Convert.ToInt32(this.smtpHostText.Text.Trim());
    smtpConnection.RequireSecureConnection = this.secureConnectionCheck.Checked;

  }

  void SendTestEmail(object sender, EventArgs e)
  {
    // msg collects one quoted field name per line for every missing required field, so all gaps
    // are reported in a single box.
    StringBuilder msg = new StringBuilder();

    try
    {
      // Format checks come first; each one shows its own warning and moves focus, so the
      // missing-field list is only built for valid addresses.
      if (!string.IsNullOrEmpty(emailToEditor.Text))
      {
        if (!IsValidEmail(this.emailToEditor.Text))
        {
          this.emailToEditor.Focus();
          return;
        }
      }
      if (!string.IsNullOrEmpty(this.emailFromEditor.Text))
      {
        if (!IsValidEmail(this.emailFromEditor.Text))
        {
          this.emailFromEditor.Focus();
          return;
        }
      }

      //validate requirements...
      if (string.IsNullOrEmpty(smtpHostEditor.Text))
      {
        msg.AppendLine(string.Format("'{0}'", "SMTP Host"));
      }
      if (string.IsNullOrEmpty(this.smtpHostText.Text))
      {
        msg.AppendLine(string.Format("'{0}'", "SMTP Port"));
      }
      if (string.IsNullOrEmpty(emailFromEditor.Text))
      {
        msg.AppendLine(string.Format("'{0}'", "Email From"));
      }
      // User name and password are required only for Login authentication.
      if ((SmtpAuthenticationMethod)this.authMethodCombo.Value == SmtpAuthenticationMethod.Login)
      {
        if (string.IsNullOrEmpty(this.smtpUserNameEditor.Text))
        {
          msg.AppendLine("'User Name'");
        }

        if (string.IsNullOrEmpty(this.smtpPasswordEditor.Text))
        {
          msg.AppendLine("'Password'");
        }
      }

      if (string.IsNullOrEmpty(this.emailToEditor.Text))
      {
        msg.AppendLine("'Email To'");
      }

      if (msg.Length > 0)
      {
        // For example, with host and port both empty, the box shows "'SMTP Host'" and "'SMTP
        // Port'" on separate lines, then the required-fields text.
        MessageBox.Show(string.Format("{0}\r\n{1}", msg.ToString(), AppResource.VAL_SMTP_REQUIRED_FIELDS), AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        return;
      }

      // Built only after validation, so the port box is known to be non-empty here.
      this.BuildSmtpConnection();

      //send...
      rrConfigSmtp mail = new rrConfigSmtp();

      this.Cursor = Cursors.WaitCursor;
      // The recipient is smtpConnection.EMail, which BuildSmtpConnection set from the trimmed
      // Email To box.
      mail.Send(smtpConnection, this.emailFromEditor.Text, smtpConnection.EMail, this.emailFromText.Text.Trim(), AppResource.LBL_TEST_EMAIL_MESSAGE, null, null);

      this.Cursor = Cursors.Default;

      MessageBox.Show(AppResource.MSG_SMTP_EMAIL_SEND, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    catch (System.Net.Mail.SmtpException ex)
    {
      MessageBox.Show(ex.Message, AppResource.STORE_OPR_MANAGER);
    }
    catch (FormatException ex)
    {
      MessageBox.Show(ex.Message, AppResource.STORE_OPR_MANAGER);
    }
  }

  void OnSmtpAuthChanged(object sender, EventArgs e)
  {
    // Choosing None disables and clears both credential boxes, so the next BuildSmtpConnection
    // sends empty credentials.
    if ((SmtpAuthenticationMethod)this.authMethodCombo.Value == SmtpAuthenticationMethod.None)
    {
      this.smtpPasswordEditor.Enabled = false;
      this.smtpUserNameEditor.Enabled = false;

      this.smtpPasswordEditor.Text = "";
      this.smtpUserNameEditor.Text = "";
    }
    else
    {
      this.smtpPasswordEditor.Enabled = true;
      this.smtpUserNameEditor.Enabled = true;
    }
  }
  #endregion

  void BrowseFolder2(object sender, EditorButtonEventArgs e)
  {
    // The dialog opens at the editor's current path, and only an OK result writes the new folder
    // back.
    this.folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
    this.folderBrowser.SelectedPath = this.folderPathEditor.Text;
    DialogResult result = this.folderBrowser.ShowDialog();
    if (result == System.Windows.Forms.DialogResult.OK)
    {
      this.folderPathEditor.Text = folderBrowser.SelectedPath;
    }
  }
  #endregion
}
