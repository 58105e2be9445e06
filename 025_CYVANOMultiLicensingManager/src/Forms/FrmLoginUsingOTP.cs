/*
 * Builds the sign-in dialog in code, prefilled with the customer number and e-mail passed in. Send
 * code asks IMultiLicenseQueries to mail a code for the customer number, the product key obtained
 * from the SQL connection and the e-mail, and keeps the name it returns. Login checks the typed
 * code through the same queries object. Only on success does it write the customer number, name,
 * e-mail and a verified flag into Global and close the dialog with OK.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using CYVANO.MultiLicensingManager.Interfaces.MultiLicense;
using MELDADEX.ProdLicense.Rules;

namespace CYVANO.MultiLicensingManager.Forms
{
    /// <summary>
    /// The sign-in: the licence server mails a one-time code to the customer's (or partner's) e-mail
    /// for the database's licence key, and only a code the server accepts signs in (OK). Cancel
    /// leaves the program.
    /// </summary>
    public class FrmLoginUsingOTP : Form
    {
        private readonly IMultiLicenseQueries _queries;
        /// <summary>
        /// This connection is used only to obtain the product key; this form never opens or closes
        /// it.
        /// </summary>
        private readonly SqlConnection _connection;
        private readonly TextBox _txtCustomerNo = new TextBox { Location = new Point(120, 12), Width = 200 };
        private readonly TextBox _txtEmail = new TextBox { Location = new Point(120, 40), Width = 200 };
        private readonly TextBox _txtOTP = new TextBox { Location = new Point(120, 100), Width = 200 };
        /// <summary>
        /// Set from a Send code reply. It stays null if no code was requested in this dialog, and
        /// Global.CustomerName then receives null.
        /// </summary>
        private string _customerName;

        public FrmLoginUsingOTP(string customerNo, string email, IMultiLicenseQueries queries, SqlConnection connection)
        {
            _queries = queries;
            _connection = connection;
            Text = "Multi License Module - Login";
            ClientSize = new Size(334, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            _txtCustomerNo.Text = customerNo;
            _txtEmail.Text = email;
            var send = new Button { Text = "Send code", Location = new Point(120, 68), Width = 100 };
            send.Click += async (s, e) =>
            {
                var details = await _queries.GetLoginMLMOTPEmailsAsync(_txtCustomerNo.Text.Trim(), Global.GetProductKey(_connection), _txtEmail.Text.Trim());
                // A null reply ends the handler without any message to the user.
                if (details == null)
                    return;
                _customerName = details.name;
                // Shows the server's message, or its status when the message is null.
                MessageBox.Show(details.message ?? details.status, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            };
            // Login has no DialogResult, so the dialog stays open until SignIn sets OK.
            var ok = new Button { Text = "Login", Location = new Point(164, 136) };
            ok.Click += (s, e) => SignIn();
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(245, 136) };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Customer number:", Location = new Point(12, 15), AutoSize = true }, _txtCustomerNo,
                new Label { Text = "E-mail:", Location = new Point(12, 43), AutoSize = true }, _txtEmail, send,
                new Label { Text = "Code:", Location = new Point(12, 103), AutoSize = true }, _txtOTP, ok, cancel
            });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The code that signed in.
        /// </summary>
        public string OTP { get; private set; }

        private void SignIn()
        {
            // A blank code skips the server call and counts as a failure.
            string reply = string.IsNullOrEmpty(_txtOTP.Text.Trim()) ? null : _queries.VerifyOTPAsync(_txtOTP.Text.Trim());
            // Success is recognised only by this phrase in the reply. Any other reply is shown as
            // the warning and the dialog stays open.
            if (reply == null || !reply.Contains("Code validated successfully"))
            {
                MessageBox.Show(string.IsNullOrEmpty(reply) ? "The code could not be validated." : reply, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Global is written only after validation succeeds, so a failed or cancelled attempt
            // leaves it unchanged.
            OTP = _txtOTP.Text.Trim();
            Global.CustomerNo = _txtCustomerNo.Text.Trim();
            Global.CustomerName = _customerName;
            Global.RegisteredEmail = _txtEmail.Text.Trim();
            Global.IsLoginVerify = true;
            // Setting DialogResult closes the modal dialog, and ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
