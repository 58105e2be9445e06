// Stand-in for the legacy AR ledger list form: a list form opened for one account, with or
// without the entries' details.
using MELDADEX.APP.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmAccountLedgerList : frmBaseList
    {
        public frmAccountLedgerList(IModuleContext ctx) : base(ctx)
        {
        }

        public borAccount Account { get; private set; }
        public bool IsDetail { get; private set; }
        public bool IsPrintDetail { get; private set; }

        public void Prepare(borAccount account, bool isDetail, bool isPrintDetail)
        {
            Account = account;
            IsDetail = isDetail;
            IsPrintDetail = isPrintDetail;
        }
    }
}
