// Stand-in for the legacy AR account card form: tells who opened it when an account was saved.
using System;
using MELDADEX.APP.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmAccountCard : frmBaseCard
    {
        public const int FORM_ID = 11101;

        public frmAccountCard(IModuleContext ctx) : base(ctx)
        {
            FormID = FORM_ID;
        }

        public event Action<borAccountEdit> OnAccountEditedAfter;
    }
}
