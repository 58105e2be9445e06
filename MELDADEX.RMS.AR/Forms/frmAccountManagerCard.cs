// Stand-in for the legacy AR account manager card form, which the Central Manager opens through
// AccountReceivableDetailFormController.OpenCardForm.
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmAccountManagerCard : frmBaseCard
    {
        public const int FORM_ID = 11104;

        public frmAccountManagerCard(IModuleContext ctx) : base(ctx)
        {
            FormID = FORM_ID;
        }
    }
}
