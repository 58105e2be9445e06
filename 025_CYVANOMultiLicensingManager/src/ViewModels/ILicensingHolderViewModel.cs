/*
 * Describes the license holder list for one product and register, together with the product type.
 */
using MELDADEX.ProdLicense.Rules;
using CYVANO.MultiLicensingManager.Models;

using System.Collections.Generic;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    public interface ILicensingHolderViewModel
    {
        IEnumerable<LicenseHolderViewModel> DataSource { get; set; }

        /// <summary>
        /// Takes the numbers of running instances as shorts and marks holders active or inactive by
        /// them.
        /// </summary>
        void SetActiveInactiveInstances(IEnumerable<short> runningInstances);

        LicenseProductType LicenseProductType { get; set; }
        int productID { get; set; }
        int RegisterID { get; set; }
    }
}
