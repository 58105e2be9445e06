/*
 * Declares one method that returns the UI configuration as a UiConfig.
 */
using MELDADEX.Central.Manager.ViewModels.Config;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IUiConfigManager
    {
        UiConfig GetConfig();
    }
}
