// Stand-in for the legacy AR reason code card form, which the Central Manager opens through
// AccountReceivableDetailFormController.OpenCardForm.
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmReasonCodeCard : frmBaseCard
    {
        public const int FORM_ID = 11102;

        public frmReasonCodeCard(IModuleContext ctx) : base(ctx)
        {
            FormID = FORM_ID;
        }
    }
}
