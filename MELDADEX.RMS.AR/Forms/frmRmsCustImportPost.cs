// Stand-in for the legacy AR dialog that posts a customer import: OK posts the customers
// (boRmsCustImport.Post); a refused post is shown and the dialog stays open.
using System.Windows.Forms;
using MELDADEX.APP.Core;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmRmsCustImportPost : Form
    {
        public frmRmsCustImportPost(boRmsCustImport import)
        {
            Text = "Post customer import";
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                try
                {
                    import.Post();
                    DialogResult = DialogResult.OK;
                }
                catch (ValidationException ex)
                {
                    MessageBox.Show(this, ex.Message, Text);
                }
            };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
