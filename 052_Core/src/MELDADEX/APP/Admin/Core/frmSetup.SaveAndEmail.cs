/*
 * Validates, saves and tests the admin setup form's database, offline server and email settings.
 * saveRecord runs the silent database checks first, then the HQ table check, email address checks,
 * exception mode verification and the server distinctness check, and sets DialogResult to OK only
 * when every step passes. The toolbar handler routes Save And Close, Exit and SAVEAS to these
 * paths. The email test validates required fields, then fills the shared smtp field through
 * GetEmailsettings before sending. The radio and combo handlers enable or clear credential boxes
 * to match the chosen authentication.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Data.SqlClient;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using System.Text.RegularExpressions;
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Admin.Core
{
    partial class frmSetup : Form
    {
        #region Test Database Details
        /// <summary>
        /// Returns true only if the role check, connection test and database check all pass. In
        /// silent mode an empty connection string passes, and the success message is not shown.
        /// InvalidOperationException, SqlException and any other exception each map to their own
        /// message, and all of them return false.
        /// </summary>
        private bool CheckDBDetails(bool silent = false)
        {
            try
            {
                string conString = GetConnectionString(); 
                
                // Role validation runs before the empty-string test below, so it is applied even
                // when no connection string is entered.
                if (!Helper.ValidateRoleMember(conString))
                {
                    return false;
                }

                // With no connection string, a silent check skips the connection and database
                // tests, so saving can go on without a database configured.
                if (silent && string.IsNullOrEmpty(conString)) { return true; }

                // The outcome here is decided only by exceptions, which the catch blocks below
                // turn into messages.
                Helper.TestConnection(conString);


                // This failure message appears even in silent mode; silent suppresses only the
                // success message.
                if (!Helper.CheckDatabase(conString))
                {
                    MessageBox.Show(AppResource.SETUP_MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                }

                if (!silent)
                {
                    MessageBox.Show(AppResource.MSG_DATA_ACCESS, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                return true;
            }
            catch (System.InvalidOperationException)
            {
                MessageBox.Show(AppResource.INVALID_AUTHORIZATION_MSG1, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            catch (SqlException)
            {
                MessageBox.Show(AppResource.MSG_SQLSERVICE_CLOSE, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
                return false;
            }
        }

        #endregion


        public static bool isValidEmail(string inputEmail)
        {
            Regex re = new Regex(@"^([a-zA-Z0-9_\-\.\+\']+)@((\[[0-9]{1,3}" +
                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                  @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
            if (re.IsMatch(inputEmail))
                return (true);

            MessageBox.Show(AppResource.MSG_VALIDEMAIL, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return (false);
        }

        #region Save
        /// <summary>
        /// The order matters: the database checks (main, then offline) come first, then the HQ
        /// check, the email fields, the exception mode and the server comparison. Any failing step
        /// returns early and leaves the form open.
        /// </summary>
        private void saveRecord()
        {
            if (!CheckDBDetails(true))
                return;
            if (!CheckDBDetails_Offline(true)) { return; }

            // The connection string is rebuilt here and the result is stored in the shared
            // _database field; an empty string skips the HQ check entirely.
            if (!string.IsNullOrEmpty(GetConnectionString()))
            {
                _database = new SqlDatabase(GetConnectionString());
                // A database that contains an HQConfiguration table blocks saving.
                if (Helper.TableExists(_database.DefaultScope, "HQConfiguration"))
                {
                    MessageBox.Show(AppResource.LBL_HQ_NOT_SUPPORTED, AppResource.STORE_OPR_ADMIN);
                    return;
                }
            }

            try
            {
                if (!string.IsNullOrEmpty(txtEmailTo.Text))
                {
                    if (!isValidEmail(txtEmailTo.Text))
                    {
                        txtEmailTo.Focus();
                        return;
                    }
                }
                if (!string.IsNullOrEmpty(txtSmtpEmailFrom.Text))
                {
                    if (!isValidEmail(txtSmtpEmailFrom.Text))
                    {
                        txtSmtpEmailFrom.Focus();
                        return;
                    }
                }

                // Any exception from the cast or from verification is caught below and reported
                // through Dialog.HandleError.
                ExceptionModeEnum exm = (ExceptionModeEnum)cmbExcep.Value;

                // Verification runs only when the selected mode differs from exmOld, so saving an
                // unchanged mode does no extra work.
                if (exm != exmOld)
                {
                    ExceptionHandler.Verify(exm);
                }
                if ((txtOffServer.Text != "") && (txtDbServer.Text != ""))
                {
                    // The comparison ignores case, so "SQL01" and "sql01" are rejected as the same
                    // server, but two different names for one host are not.
                    if (txtOffServer.Text.ToLower() == txtDbServer.Text.ToLower())
                    {
                        MessageBox.Show(AppResource.VAL_FOR_SAME_SERVER, AppResource.STORE_OPR_ADMIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        txtOffServer.Focus();
                        return;
                    }
                }

                // Setting DialogResult is the only success signal; for a form shown with
                // ShowDialog it also closes the form.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex.Message);
            }
        }

        #endregion

        #region Ribbon ToolBar

        /// <summary>
        /// Save And Close leaves it to saveRecord whether the form closes. SAVEAS raises
        /// ConfigurationFileSavedAs with the chosen file name and closes with OK only when the
        /// save-as dialog returns OK. The using block disposes that dialog on every path.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Save And Close":
                    saveRecord();

                    break;
                case "Exit":
                    this.Close();
                    return;
                case "SAVEAS":

                    using (frmConfigSaveAs bankstorefrm = new frmConfigSaveAs())
                    {
                        if (bankstorefrm.ShowDialog(this) == DialogResult.OK)
                        {
                            if (ConfigurationFileSavedAs != null)
                            {
                                ConfigurationFileSavedAs.Invoke(bankstorefrm.NewConfigFileName);
                            }
                            this.DialogResult = DialogResult.OK;
                        }
                        return;
                    }


            }
        }

        #endregion

        #region Offline settings

        /// <summary>
        /// Windows authentication disables user name, password and timeout; the SQL handler below
        /// toggles only user name and password, so timeout is re-enabled only here.
        /// </summary>
        private void rdbWinAuth_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbWinAuth.Checked == true)
            {
                txtOffPwd.Enabled = false;
                txtOffUname.Enabled = false;
                txtOffTimeout.Enabled = false;
            }
            else if (rdbWinAuth.Checked == false)
            {
                txtOffPwd.Enabled = true;
                txtOffUname.Enabled = true;
                txtOffTimeout.Enabled = true;
            }
        }

        private void rdbSqlAuth_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbSqlAuth.Checked == true)
            {
                txtOffPwd.Enabled = true;
                txtOffUname.Enabled = true;
            }
            else if (rdbSqlAuth.Checked == false)
            {
                txtOffPwd.Enabled = false;
                txtOffUname.Enabled = false;
            }
        }

        #endregion

        #region Email
        /// <summary>
        /// Replaces the shared smtp field with a new connection built from trimmed form values and
        /// an empty domain. The From address is not stored here; it is passed to Send separately. A
        /// non-numeric port makes Convert.ToInt32 throw, and that exception reaches the general
        /// catch in btnTestMail_Click.
        /// </summary>
        private void GetEmailsettings()
        {
            smtp = new rrSmtpConnection();
            smtp.Credential = new NetworkCredential();

            smtp.Authentication = (SmtpAuthenticationMethod)cmbAuth.Value;
            smtp.Credential.UserName = txtSmtpUserName.Text.Trim();
            smtp.Credential.Password = txtSmtpPassword.Text.Trim();
            smtp.Credential.Domain = "";

            smtp.EMail = txtEmailTo.Text.Trim();
            smtp.Host = txtSmtpHost.Text.Trim();
            smtp.Port = Convert.ToInt32(txtSmtpPort.Text.Trim());
            smtp.RequireSecureConnection = chkReqSecureConnection.Checked;
        }

        private void btnTestMail_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtEmailTo.Text))
                {
                    if (!isValidEmail(txtEmailTo.Text))
                    {
                        txtEmailTo.Focus();
                        return;
                    }
                }
                if (!string.IsNullOrEmpty(txtSmtpEmailFrom.Text))
                {
                    if (!isValidEmail(txtSmtpEmailFrom.Text))
                    {
                        txtSmtpEmailFrom.Focus();
                        return;
                    }
                }
                // Collects the names of missing fields, one per line. With host and Email To empty
                // the message begins "'SMTP Host'", then "'Email To'", followed by the
                // required-fields text.
                System.Text.StringBuilder retVal = new System.Text.StringBuilder();

                if (string.IsNullOrEmpty(txtSmtpHost.Text))
                {
                    retVal.AppendLine(string.Format("'{0}'", "SMTP Host"));
                }
                if (string.IsNullOrEmpty(txtSmtpPort.Text))
                {
                    retVal.AppendLine(string.Format("'{0}'", "SMTP Port"));
                }
                if (string.IsNullOrEmpty(txtSmtpEmailFrom.Text))
                {
                    retVal.AppendLine(string.Format("'{0}'", "Email From"));
                }
                // User name and password are required only for BASIC authentication.
                if ((SmtpAuthenticationMethod)cmbAuth.Value == SmtpAuthenticationMethod.BASIC)
                {
                    if (string.IsNullOrEmpty(txtSmtpUserName.Text))
                    {
                        retVal.AppendLine("'User Name'");
                    }
                    if (string.IsNullOrEmpty(txtSmtpPassword.Text))
                    {
                        retVal.AppendLine("'Password'");
                    }
                }
                if (string.IsNullOrEmpty(txtEmailTo.Text))
                {
                    retVal.AppendLine("'Email To'");
                }
                if (retVal.Length > 0)
                {
                    MessageBox.Show(string.Format("{0}\r\n{1}", retVal.ToString(), AppResource.VAL_SMTP_REQUIRED_FIELDS), AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                GetEmailsettings();
                rrConfigSmtp rrsmtp = new rrConfigSmtp();
                // The wait cursor is reset on the success path and on every exception path.
                this.Cursor = Cursors.WaitCursor;
                // The From text is passed untrimmed, the To address comes from smtp.EMail, and the
                // body is the fixed test message.
                rrsmtp.Send(smtp,
                txtSmtpEmailFrom.Text,
                smtp.EMail,
                txtEmailSub.Text.Trim(),
                MELDADEX.APP.Resources.AppResource.LBL_TEST_EMAIL_MESSAGE,
                null,
                null);

                this.Cursor = Cursors.Default;
                MessageBox.Show(AppResource.MSG_SMTP_EMAIL_SEND, AppResource.STORE_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            catch (System.Net.Mail.SmtpException SmtpEx)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show(SmtpEx.Message, AppResource.STORE_OPR_MANAGER);
                return;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Dialog.HandleError(ex.Message);
                return;
            }

        }

        #endregion

        /// <summary>
        /// AUTO disables and clears both credential boxes, so GetEmailsettings then sends an empty
        /// user name and password.
        /// </summary>
        private void cmbAuth_SelectionChanged(object sender, EventArgs e)
        {
            if ((SmtpAuthenticationMethod)cmbAuth.Value == SmtpAuthenticationMethod.AUTO)
            {
                txtSmtpPassword.Enabled = false;
                txtSmtpUserName.Enabled = false;
                txtSmtpPassword.Text = "";
                txtSmtpUserName.Text = "";
            }
            else
            {
                txtSmtpPassword.Enabled = true;
                txtSmtpUserName.Enabled = true;
            }
        }
        /// <summary>
        /// The browser opens at the current folder text; cancelling leaves txtReports unchanged.
        /// </summary>
        private void txtReports_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            folderBrowser.Description = AppResource.FOLDER_BROWSE_DESC;
            folderBrowser.SelectedPath = txtReports.Text.ToString();

            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                txtReports.Text = folderBrowser.SelectedPath.ToString();
            }

        }
    }

}
