// Stand-in for the legacy AR wizard that picks the store customers to import.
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
        }

        public bool Open()
        {
            return _context != null && _import != null;
        }
    }
}
