// Stand-in for the legacy AR list form frmAccountList: a list form opened for one account.
using MELDADEX.APP.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmAccountList : frmBaseList
    {
        public frmAccountList(IModuleContext ctx) : base(ctx)
        {
        }

        public borAccount Account { get; private set; }

        public void Prepare(borAccount account)
        {
            Account = account;
        }
    }
}
