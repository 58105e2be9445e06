/*
 * Shows a fixed dialog with one label and an OK button. The constructor fills the label with blank
 * server and database values under the product name. Callers then call Init to show the real
 * server, database and title.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.Forms
{
    /// <summary>
    /// The program's name and version, and the server and database it works on.
    /// </summary>
    public class frmAbout : Form
    {
        private readonly Label _lblText = new Label { Location = new Point(12, 12), AutoSize = true };

        public frmAbout()
        {
            ClientSize = new Size(360, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 95) };
            Controls.AddRange(new Control[] { _lblText, ok });
            // The one button serves as both the Enter and the Escape target.
            AcceptButton = CancelButton = ok;
            Init(string.Empty, string.Empty, Application.ProductName);
        }

        public void Init(string server, string database, string title)
        {
            Text = "About " + title;
            // The version comes from the executing assembly, so it is this program's version. The
            // label reads title, version line, a blank line, then the server and database lines.
            _lblText.Text = string.Format("{0}\nVersion {1}\n\nServer: {2}\nDatabase: {3}", title, Assembly.GetExecutingAssembly().GetName().Version, server, database);
        }
    }
}
