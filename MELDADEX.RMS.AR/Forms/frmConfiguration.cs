// Stand-in for the legacy AR module's configuration form.
using System;
using System.Windows.Forms;
using MELDADEX.APP.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class frmConfiguration : Form
    {
        private readonly IModuleContext _context;

        public frmConfiguration(IModuleContext context)
        {
            _context = context;
        }

        public event Action<boConfiguration> OnARConfigurationSaved;

        public bool Open()
        {
            return _context != null;
        }
    }
}
