// Stand-in for the legacy AR statement type card form, which the Central Manager opens through
// AccountReceivableDetailFormController.OpenCardForm.
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmStatementTypeCard : frmBaseCard
    {
        public const int FORM_ID = 11106;

        public frmStatementTypeCard(IModuleContext ctx) : base(ctx)
        {
            FormID = FORM_ID;
        }
    }
}
