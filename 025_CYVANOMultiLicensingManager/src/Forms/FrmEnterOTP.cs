/*
 * Builds a small fixed-size dialog in code: one text box plus OK and Cancel buttons, whose
 * DialogResult values close it. After ShowDialog returns OK, the caller reads the entered code
 * from OTP.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.Forms
{
    /// <summary>
    /// Asks for the one-time code the licence server mailed; the caller has the server check it.
    /// </summary>
    public class FrmEnterOTP : Form
    {
        private readonly TextBox _txtOTP = new TextBox { Location = new Point(12, 32), Width = 260 };

        public FrmEnterOTP()
        {
            Text = "Multi License Module";
            ClientSize = new Size(284, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 64) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 64) };
            Controls.AddRange(new Control[] { new Label { Text = "Enter the code sent to your e-mail:", Location = new Point(12, 10), AutoSize = true }, _txtOTP, ok, cancel });
            // Enter triggers OK and Escape triggers Cancel. The code is not checked in this form.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The text is trimmed on every read, so spaces or line breaks pasted around the code are
        /// dropped.
        /// </summary>
        public string OTP => _txtOTP.Text.Trim();
    }
}
