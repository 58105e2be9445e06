// Stand-in for the legacy AR wizard that registers a ledger entry on an account.
using System.Windows.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmRegisterLedgerWizard : Form
    {
        private readonly ModuleContext _context;

        public frmRegisterLedgerWizard(ModuleContext context)
        {
            _context = context;
        }

        public int AccountID { get; private set; }

        public bool Open(int accountId)
        {
            AccountID = accountId;
            return _context != null;
        }
    }
}
