// Stand-in for the legacy AR module's configuration form.
using System;
using System.Windows.Forms;
using MELDADEX.APP.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmConfiguration : frmBaseCard
    {
        public const int FORM_ID = 11107;

        private readonly IModuleContext _context;

        public frmConfiguration(IModuleContext context) : base(context)
        {
            _context = context;
            // Each instance carries FORM_ID as its FormID from construction.
            FormID = FORM_ID;
        }

        public event Action<boConfiguration> OnARConfigurationSaved;

        public bool Open()
        {
            // Returns true only when a context was passed to the constructor; it does no other
            // work.
            return _context != null;
        }
    }
}
