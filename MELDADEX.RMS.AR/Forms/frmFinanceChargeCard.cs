// Stand-in for the legacy AR finance charge card form, which the Central Manager opens through
// AccountReceivableDetailFormController.OpenCardForm.
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmFinanceChargeCard : frmBaseCard
    {
        public const int FORM_ID = 11105;

        public frmFinanceChargeCard(IModuleContext ctx) : base(ctx)
        {
            FormID = FORM_ID;
        }
    }
}
