/*
 * Reconciles the saved store configuration with the current store list and the hub's vaults, saves
 * the result, and returns it.
 */
namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Helpers;

using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using System.Linq;
using System.Threading.Tasks;

public static class ExtensionConfigHelper
{
    public static async Task<BackwardCompatibilityConfig> BuildConfig(string connectionString, MELDADEXFlashHubConfig hubConfig, MELDADEXFlashExtensionConfiguration flashExtConfig)
    {
        var config = flashExtConfig.GetConfig<BackwardCompatibilityConfig>();

        // With no saved configuration the defaults are used: no stores and a 10-second interval.
        config ??= new BackwardCompatibilityConfig();

        var stores = await StoreListHelper.GetStoreModels(connectionString);
        // ToDictionary throws if two entries share a StoreId, in either the saved config or the
        // hub vaults.
        var storeConfig = config.StoreConfigs.ToDictionary(o => o.StoreId);
        var flashVaults = hubConfig.Vaults.ToDictionary(o => o.Destination.StoreID);

        // Clean up StoreConfigMap
        foreach (var item in config.StoreConfigs)
        {
            // Drops saved entries whose store no longer exists or no longer has a hub vault.
            if (stores.All(o => o.ID != item.StoreId) || !flashVaults.ContainsKey(item.StoreId))
            {
                storeConfig.Remove(item.StoreId);
            }
        }

        // Rebuild StoreConfigMap
        foreach (var item in stores)
        {
            // Stores without a hub vault get no entry.
            if (flashVaults.ContainsKey(item.ID))
            {
                // Added
                if (!storeConfig.ContainsKey(item.ID))
                {
                    // Newly seen stores start as Upgraded, so they are filled from the classic
                    // table.
                    storeConfig.Add(item.ID, new StoreConfigModel()
                    {
                        StoreId = item.ID,
                        Upgraded = true,
                        StoreName = item.Name,
                        VaultConfig = flashVaults[item.ID]
                    });
                }
                else
                {
                    // Update
                    storeConfig[item.ID].StoreName = item.Name;
                    // Existing entries keep their Upgraded flag; only the name and the vault
                    // config are refreshed.
                    storeConfig[item.ID].VaultConfig = flashVaults[item.ID];
                }
            }
        }

        config.StoreConfigs = storeConfig.Values.ToList();

        flashExtConfig.SaveConfig(config);

        return config;
    }
}
