// Stand-in for the legacy AR module's lookups: an account is found by its exact number (the
// legacy lookup list that opens for a partial code is not rebuilt).
using MELDADEX.APP.BO;
using MELDADEX.APP.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.RMS.AR.Forms
{
    public class ModuleLookup : IModuleLookup
    {
        private readonly IBusinessContext _context;

        public ModuleLookup(IBusinessContext context)
        {
            _context = context;
        }

        public borAccountBase Account(ILookupFormRule rule, bool multiSelect, string code)
        {
            return new boAccount(_context).GetByNumber(code);
        }
    }
}
