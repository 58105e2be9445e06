using MELDADEX.Central.Manager.ViewModels.Config;
using CYVANO.MultiLicensingManager.Config;

namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface IUiConfigManager
	{
		UiConfig GetConfig();
	}
}
