// Stand-in for the legacy AR business object that imports store customers: the customers the
// import wizard picked and its options.
using System.Collections.Generic;
using MELDADEX.APP.BO;

namespace MELDADEX.RMS.AR.BO
{
    public class boRmsCustImport
    {
        public boRmsCustImport(IBusinessContext context)
        {
        }

        public List<borRmsCustImport> List { get; } = new List<borRmsCustImport>();

        public borRmsCustImportParameters Parameters { get; set; }
    }
}
