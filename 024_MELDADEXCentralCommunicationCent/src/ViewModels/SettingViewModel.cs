/*
 * Backs the Stores settings page by rebuilding the config through ExtensionConfigHelper and then
 * attaching each store's reported flash version.
 */
using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Helpers;
using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models;
using MELDADEX.Central.Communication.UI.ViewModels;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.ViewModels
{
    public class SettingViewModel : ExtensionConfigViewModelBase<BackwardCompatibilityConfig>
    {
        /// <summary>
        /// Display name to appear on user interface.
        /// </summary>
        public override string DisplayName => "Stores";

        /// <summary>
        /// Reloads the configuration.
        /// </summary>
        protected override void OnReloadConfig()
        {
            // RunSync blocks until the async rebuild finishes, and that rebuild also saves the
            // reconciled config, so opening the page persists any added or removed stores.
            this.Config = AsyncHelper.RunSync(() => ExtensionConfigHelper.BuildConfig(this.ConnectionString, this.HubConfig, this.ExtensionConfig));

            foreach (var storeConfig in this.Config.StoreConfigs)
            {
                var destination = new MELDADEX.Communication.Core.Models.Destination(storeConfig.StoreId);
                // Stores whose destination has no entry in the oversea hub statuses are skipped,
                // so their FlashVersion is left unchanged.
                if (FlashContext.OverseaHubStatuses.ContainsKey(destination))
                {
                    storeConfig.FlashVersion = this.FlashContext.OverseaHubStatuses[destination].Version;
                }
            }
        }
    }
}
