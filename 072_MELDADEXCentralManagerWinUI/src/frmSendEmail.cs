/*
 * A fixed-size dialog that opens with the address and subject the caller passes and lets the user
 * edit them and type the text. The OK and Cancel buttons carry their DialogResult, so either one
 * closes the modal form with that answer and needs no click handler. After ShowDialog returns, the
 * caller reads EmailAddress, Subject and MessageText.
 */
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI
{
    /// <summary>
    /// Asks the recipient, subject and text of an e-mail to send.
    /// </summary>
    public class frmSendEmail : Form
    {
        private readonly TextBox _txtTo = new TextBox { Name = "txtTo", Left = 80, Top = 12, Width = 290 };
        private readonly TextBox _txtSubject = new TextBox { Name = "txtSubject", Left = 80, Top = 40, Width = 290 };
        private readonly TextBox _txtMessage = new TextBox { Name = "txtMessage", Left = 80, Top = 68, Width = 290, Height = 120, Multiline = true };

        public frmSendEmail(string emailAddress, string subject)
        {
            Text = "Send e-mail";
            ClientSize = new System.Drawing.Size(384, 232);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // These two boxes are filled before the controls are added, so the form shows them
            // already filled.
            _txtTo.Text = emailAddress;
            _txtSubject.Text = subject;
            var ok = new Button { Name = "cmdOK", Text = "OK", Left = 214, Top = 198, DialogResult = DialogResult.OK };
            var cancel = new Button { Name = "cmdCancel", Text = "Cancel", Left = 295, Top = 198, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "To:", Left = 12, Top = 15, Width = 60 }, _txtTo,
                new Label { Text = "Subject:", Left = 12, Top = 43, Width = 60 }, _txtSubject,
                new Label { Text = "Message:", Left = 12, Top = 71, Width = 60 }, _txtMessage,
                ok, cancel
            });
            // Enter answers OK and Esc answers Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Only the address is trimmed. The subject and the text come back exactly as typed.
        /// </summary>
        public string EmailAddress => _txtTo.Text.Trim();

        public string Subject => _txtSubject.Text;

        public string MessageText => _txtMessage.Text;
    }
}
