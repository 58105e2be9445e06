/*
 * Reconciles the saved backward compatibility settings with the current store list and the hub's
 * vault configuration, then saves and returns the result. BuildConfig starts from the stored
 * config or a new default. It drops entries for stores that are gone or have no vault, adds
 * entries for vaulted stores not yet configured, and refreshes the name and vault on the rest.
 */
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Models;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Flash.Components.Services.Configurations;

namespace MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility.Helpers
{
    public static class ExtensionConfigHelper
    {
        /// <summary>
        /// Builds the configuration from list of stores and extension clients.
        /// </summary>
        public static async Task<BackwardCompatibilityConfig> BuildConfig(string connectionString, MELDADEXFlashHubConfig hubConfig, MELDADEXFlashExtensionConfiguration flashExtConfig)
        {
            var config = flashExtConfig.GetConfig<BackwardCompatibilityConfig>() ?? new BackwardCompatibilityConfig();

            var stores = await StoreListHelper.GetStoreModels(connectionString);

            // Keep only the configs which is not deleted.
            var storeConfigsMap = config.StoreConfigs.ToDictionary(o => o.StoreId);
            // ToDictionary throws if two vaults share a destination store ID, and the store
            // configs line above throws on a repeated StoreId, so each store may appear at most
            // once in either list.
            var vaultMap = hubConfig.Vaults.ToDictionary(o => o.Destination.StoreID);
            foreach (var storeConfig in config.StoreConfigs)
            {
                // An entry survives only if its store is still listed and has a vault. For
                // example, with saved stores 1 and 2 and listed, vaulted stores 2 and 3, store 1
                // is dropped here, 2 is updated below and 3 is added.
                if (stores.All(o => o.ID != storeConfig.StoreId) || !vaultMap.ContainsKey(storeConfig.StoreId))
                {
                    storeConfigsMap.Remove(storeConfig.StoreId);
                }
            }

            // Get the new stores which is not available in config.
            foreach (var store in stores)
            {
                if(!vaultMap.ContainsKey(store.ID))
                {
                    continue;
                }

                if (!storeConfigsMap.ContainsKey(store.ID))
                {
                    storeConfigsMap.Add(store.ID, new StoreConfigModel()
                    {
                        StoreId = store.ID,
                        Upgraded = true,
                        StoreName = store.Name,
                        VaultConfig = vaultMap[store.ID]
                    });
                }
                else
                {
                    storeConfigsMap[store.ID].StoreName = store.Name;
                    storeConfigsMap[store.ID].VaultConfig = vaultMap[store.ID];
                }
            }

            // Update.
            config.StoreConfigs = storeConfigsMap.Values.ToList();

            flashExtConfig.SaveConfig(config);
            return config;
        }
    }
}
