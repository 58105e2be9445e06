using System.Collections.ObjectModel;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Factories
{
    /// <summary>
    /// <para>
    /// The WaM_PresetTareFactory type.
    /// </para>
    /// </summary>
    [InterfaceMetadata
    (
        "WaM_PresetTareFactory",
        "WaM_PresetTareFactory",
        "8CEC320E-7443-4D04-94CD-2F70569D0060",
        true,
        false,
        "Factory"
    )]
    public interface WaM_PresetTareFactory
    {
		#region Methods

		#region Public

		#region Instance

		#region Read
		/// <summary>
		/// Get WaM_PresetTares the name of the by.
		/// </summary>
		/// <param name="baseID">The base identifier.</param>
		/// <returns></returns>
		WaM_PresetTare GetWaMPresetTareByBaseID(int baseID);

	    /// <summary>
	    /// Get WaM_PresetTares the by.
	    /// </summary>
	    /// <param name="baseID">The base identifier.</param>
	    /// <returns></returns>
	    ObservableCollection<WaM_PresetTare> GetWaMPresetTareCollectionByBaseID(int baseID);
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
