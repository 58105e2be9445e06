// Stand-in for the legacy AR payment terms card form, which the Central Manager opens through
// AccountReceivableDetailFormController.OpenCardForm.
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmPaymentTermCard : frmBaseCard
    {
        public const int FORM_ID = 11108;

        public frmPaymentTermCard(IModuleContext ctx) : base(ctx)
        {
            FormID = FORM_ID;
        }
    }
}
