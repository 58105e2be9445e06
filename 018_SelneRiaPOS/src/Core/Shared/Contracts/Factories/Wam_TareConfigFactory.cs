using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    /// <summary>
    /// <para>
    /// The MELDADEX_Wam_TareConfigFactory type.
    /// </para>
    /// </summary>
    [InterfaceMetadata
    (
        "MELDADEX_Wam_TareConfigFactory",
        "MELDADEX_Wam_TareConfigFactory",
        "3E2D039A-96E9-49D9-B940-617FB115D9B6",
        true,
        false,
        "Factory"
    )]
    public interface Wam_TareConfigFactory
    {
		#region Methods

		#region Public

		#region Instance

		#region Read

	    /// <summary>
	    /// Get Wam_TareConfigs the by.
	    /// </summary>
	    /// <param name="baseID">The base identifier.</param>
	    /// <returns></returns>
	    ObservableCollection<WaM_TareConfig> GetTareConfigCollectionByBaseID(int baseID);
	    #endregion
	    #endregion
	    #endregion
	    #endregion
    }
}
