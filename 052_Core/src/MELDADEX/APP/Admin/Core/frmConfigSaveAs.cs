/*
 * Asks for a name to save a configuration as, in a fixed folder under the common application data
 * directory. The constructor wires the handlers, and the Shown handler lists the existing .config
 * files. On OK the typed name is validated and, if it would replace a file, confirmed before
 * NewConfigFileName is set and the dialog result becomes OK.
 */
using System;

namespace MELDADEX.APP.Admin.Core
{
    public partial class frmConfigSaveAs : System.Windows.Forms.Form
    {
        public string NewConfigFileName
        { get; private set; }

        public frmConfigSaveAs()
        {
            InitializeComponent();

            this.btnCancel.Click += new EventHandler(btnCancel_Click);
            this.btnOk.Click += new EventHandler(btnOk_Click);
            this.Shown += new EventHandler(frmConfigSaveAs_Shown);
            this.cmbConfigSaveAs.TextChanged += new EventHandler(cmbConfigSaveAs_TextChanged);
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk carries DialogResult.OK, which would close the form on any click; starting
            // from None keeps the form open until every check passes.
            base.DialogResult = System.Windows.Forms.DialogResult.None;

            if (String.IsNullOrWhiteSpace(this.cmbConfigSaveAs.Text) || (this.cmbConfigSaveAs.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0))
            {
                System.Windows.Forms.MessageBox.Show("Invalid file name", MELDADEX.APP.Resources.AppResource.STORE_OPR_ADMIN);
                this.cmbConfigSaveAs.Focus();
                return;
            }
            // ChangeExtension swaps any typed extension, so "site.bak" is checked as
            // "site.config".
            string fileName = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "SelneRia", System.IO.Path.ChangeExtension(this.cmbConfigSaveAs.Text, ".config"));
            if (System.IO.File.Exists(fileName))
            {
                if (System.Windows.Forms.MessageBox.Show("File with same name already exits, do you wish to replace it?",
                    MELDADEX.APP.Resources.AppResource.STORE_OPR_ADMIN, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    this.cmbConfigSaveAs.Focus();
                    return;
                }

            }
            // Stores the trimmed text as typed, not the full path built above.
            this.NewConfigFileName = this.cmbConfigSaveAs.Text.Trim();
            base.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
