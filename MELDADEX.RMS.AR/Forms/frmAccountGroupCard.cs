// Stand-in for the legacy AR account group card form, which the Central Manager opens through
// AccountReceivableDetailFormController.OpenCardForm.
using MELDADEX.APP.Forms;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmAccountGroupCard : frmBaseCard
    {
        public const int FORM_ID = 11103;

        public frmAccountGroupCard(IModuleContext ctx) : base(ctx)
        {
            FormID = FORM_ID;
        }
    }
}
