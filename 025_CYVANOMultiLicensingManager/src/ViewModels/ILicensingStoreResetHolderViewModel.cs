/*
 * Holds the stores list for a store reset, plus product and register IDs.
 */
using System.Collections.Generic;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    public interface ILicensingStoreResetHolderViewModel
    {
        IList<Stores> DataSource { get; set; }
        int productID { get; set; }
        int RegisterID { get; set; }
    }
}
