/*
 * Loads and repairs the central hub configuration. A new config gets the central service name, a
 * runtime config when none exists, and a business-object batch size of 150. On validation, the hub
 * is forced to the central destination, and its vault list is rebuilt from the store list in the
 * main database before the base repair runs; that list always includes the central. Reading a
 * config ensures additional settings exist and publishes them as the shared MELDEZOCentralSetting
 * instance.
 */
using MELDADEX.Central.Communication.Central.Components;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Managers;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Managers
{
    public class MELDEZOCentralConfigManager : MELDADEXFlashConfigManager<MELDEZOCentralHubConfig>
    {
        #region [singleton]
        private static MELDEZOCentralConfigManager instance;
        public static MELDEZOCentralConfigManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDEZOCentralConfigManager();
                }
                return instance;
            }
        }
        #endregion

        public override string DefaultConfigFile { get; protected set; } = Central.Constants.ConfigFile;

        /// <summary>
        /// Prefixes the base names: a base name X becomes MELDADEXX as the name and "MELDADEX X" as
        /// the friendly name.
        /// </summary>
        protected override string GetDestinationName(Destination destination) => $"MELDADEX{base.GetDestinationName(destination)}";

        protected override string GetDestinationFriendlyName(Destination destination) => $"MELDADEX {base.GetDestinationFriendlyName(destination)}";

        protected override MELDEZOCentralHubConfig OnCreateHubConfig()
        {
            var config = base.OnCreateHubConfig();
            config.ServiceName = "MELDADEX Central Hub";
            if (config.RuntimeConfig == null)
            {
                config.RuntimeConfig = new MELDADEX.Communication.Flash.Components.Services.Configurations.MELDADEXFlashRuntimeConfig();
            }
            config.RuntimeConfig.BoProcessorBatchSize = 150;
            return config;
        }

        protected override async Task OnValidateAndRepairConfigFile(MELDEZOCentralHubConfig hubConfig)
        {
            hubConfig.Destination = Destination.Central;

            var storeActives = await StoreListHelper.GetStoreList(hubConfig.MainDatabaseConnectionString);
            if (!storeActives.Contains((int)Destination.Central))
            {
                storeActives.Add((int)Destination.Central);
            }
            // Replaces any vaults already in the file with one vault per store ID; for example,
            // stores [2, 5] plus the central give three vault configs.
            hubConfig.Vaults = storeActives.Select(o => new MELDADEXFlashVaultConfig { Destination = new Destination(o) }).ToList();
            await base.OnValidateAndRepairConfigFile(hubConfig);
        }

        protected override MELDEZOCentralHubConfig ReadConfig(string configFile)
        {
            var hubConfig = base.ReadConfig(configFile);
            if (hubConfig.AdditionalSettings == null)
            {
                hubConfig.AdditionalSettings = new MELDEZOCentralSetting();
            }
            // Code reading MELDEZOCentralSetting.Instance sees the file's settings only after this
            // has run.
            MELDEZOCentralSetting.Instance = hubConfig.AdditionalSettings;
            return hubConfig;
        }
    }
}
