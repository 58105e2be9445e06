// Stand-in for the legacy RMS desktop business context: a business context on the database.
using MELDADEX.APP.BO;

namespace MELDADEX.RMS.BO
{
    public class DesktopContext : BusinessContext
    {
        public DesktopContext(string connectionString) : base(connectionString)
        {
        }

        public DesktopContext(string connectionString, bool remote) : base(connectionString)
        {
        }
    }
}
