/*
 * Returns the UI configuration as a typed UiConfig object.
 */
using MELDADEX.Central.Manager.ViewModels.Config;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IUiConfigManager
	{
		UiConfig GetConfig();
	}
}
