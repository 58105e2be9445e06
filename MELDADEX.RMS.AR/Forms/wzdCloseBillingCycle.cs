// Stand-in for the legacy AR wizard that closes the billing cycle.
using System.Windows.Forms;
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class wzdCloseBillingCycle : Form
    {
        private readonly IModuleContext _context;

        public wzdCloseBillingCycle(IModuleContext context)
        {
            _context = context;
        }

        public bool Open()
        {
            return _context != null;
        }
    }
}
