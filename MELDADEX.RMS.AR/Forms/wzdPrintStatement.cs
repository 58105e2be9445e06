// Stand-in for the legacy AR wizard that prints the account statements.
using System.Windows.Forms;
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class wzdPrintStatement : Form
    {
        private readonly IModuleContext _context;

        public wzdPrintStatement(IModuleContext context)
        {
            _context = context;
        }

        public bool Open()
        {
            return _context != null;
        }
    }
}
