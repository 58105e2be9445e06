/*
 * Asks for a resource file and a culture name, plus whether to update all. The file can be typed
 * in or picked with a browse dialog limited to .resx files. The culture box lists the names of the
 * specific cultures but also accepts free text. Load calls Apply, which raises LoadResouce with
 * the trimmed values and closes the form only when both fields hold text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Admin.ResMgr
{
    /// <summary>
    /// Asks for the neutral resource file to translate and the culture to translate it into; OK
    /// hands both to the editor through LoadResouce.
    /// </summary>
    public class frmLoadResource : Form
    {
        public delegate void LoadHandler(string resourceFileName, string cultureName, bool updateAll);

        public event LoadHandler LoadResouce;

        private readonly TextBox txtFile;
        private readonly ComboBox cmbCulture;
        private readonly CheckBox chkUpdateAll;

        public frmLoadResource()
        {
            Text = CentralResource.CMD_LOAD;
            ClientSize = new System.Drawing.Size(420, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            txtFile = new TextBox { Left = 12, Top = 12, Width = 330 };
            var browse = new Button { Text = "...", Left = 348, Top = 10, Width = 60 };
            cmbCulture = new ComboBox { Left = 12, Top = 40, Width = 330, DropDownStyle = ComboBoxStyle.DropDown };
            // Lists only the names of specific cultures, sorted by name. Nothing checks that a
            // typed name is a real culture.
            cmbCulture.Items.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(c => (object)c.Name).OrderBy(n => n).ToArray());
            chkUpdateAll = new CheckBox { Left = 12, Top = 68, Width = 330, Text = "Update all" };
            // Load carries no DialogResult, so the form closes only through Apply.
            var ok = new Button { Text = CentralResource.CMD_LOAD, Left = 252, Top = 90, Width = 75 };
            var cancel = new Button { Text = "Cancel", Left = 333, Top = 90, Width = 75, DialogResult = DialogResult.Cancel };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog { Filter = "Resource files (*.resx)|*.resx" })
                {
                    // The using block disposes the dialog. Cancelling it leaves the path as it
                    // was.
                    if (dlg.ShowDialog(this) == DialogResult.OK) txtFile.Text = dlg.FileName;
                }
            };
            ok.Click += (s, e) => Apply();
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { txtFile, browse, cmbCulture, chkUpdateAll, ok, cancel });
        }

        public string ResourceFileName
        {
            // Returns the raw text. Apply trims it before passing it on.
            get { return txtFile.Text; }
            set { txtFile.Text = value; }
        }

        public string CultureName
        {
            get { return cmbCulture.Text; }
            set { cmbCulture.Text = value; }
        }

        /// <summary>
        /// Hands the file and culture on and closes; with either missing nothing happens.
        /// </summary>
        public void Apply()
        {
            // Text made only of spaces counts as missing. The form then stays open and shows no
            // message.
            if (string.IsNullOrWhiteSpace(ResourceFileName) || string.IsNullOrWhiteSpace(CultureName)) return;
            // The values are trimmed, so " fr-FR " arrives as "fr-FR". The checkbox's state is
            // passed as updateAll.
            LoadResouce?.Invoke(ResourceFileName.Trim(), CultureName.Trim(), chkUpdateAll.Checked);
            DialogResult = DialogResult.OK;
        }
    }
}
