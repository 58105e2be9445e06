// Stand-in for the legacy AR account card form: tells who opened it when an account was saved.
using System;
using MELDADEX.APP.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmAccountCard : frmBaseCard
    {
        public frmAccountCard(IModuleContext ctx) : base(ctx)
        {
        }

        public event Action<borAccountEdit> OnAccountEditedAfter;
    }
}
