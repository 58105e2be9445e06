/*
 * Declares the license holder contract. It has a read-write sequence of LicenseHolderViewModel
 * rows, a read-write LicenseProductType, a get-only Product, and SetActiveInactiveInstances, which
 * receives instance numbers as short values.
 */
using System.Collections.Generic;
using MELDADEX.ProdLicense.Rules;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ILicensingHolderViewModel
    {
        IEnumerable<LicenseHolderViewModel> DataSource { get; set; }        
        void SetActiveInactiveInstances(IEnumerable<short> runningInstances);
        LicenseProductType LicenseProductType  { get; set; }
        RRAppKeyModel Product { get; }
    }
}
