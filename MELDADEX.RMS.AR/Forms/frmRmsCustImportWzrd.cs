// Stand-in for the legacy AR wizard that picks the store customers to import: OK lists the
// customers that have no AR account yet (the account import; the balance import is not offered).
using System;
using System.Windows.Forms;
using MELDADEX.APP.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmRmsCustImportWzrd : Form
    {
        private readonly IModuleContext _context;
        private readonly boRmsCustImport _import;

        public frmRmsCustImportWzrd(IModuleContext context, boRmsCustImport import)
        {
            _context = context;
            _import = import;
            Text = "Import customers";
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                _import.Load(new borRmsCustImportParameters { ImportBalance = false });
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool Open()
        {
            return _context != null && _import != null;
        }
    }
}
