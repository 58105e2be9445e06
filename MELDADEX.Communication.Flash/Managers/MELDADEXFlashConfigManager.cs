using System;
using System.IO;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Managers
{
    /// <summary>
    /// Reads the hub's config file (JSON); where there is none, creates a config and writes it
    /// there. The config is then validated and repaired.
    /// </summary>
    public abstract class MELDADEXFlashConfigManager<THubConfig> : IRMHFlashConfigManager
        where THubConfig : MELDADEXFlashHubConfig, new()
    {
        public virtual string DefaultConfigFile { get; protected set; }

        public string ConfigFile { get; private set; }

        public THubConfig HubConfig { get; private set; }

        MELDADEXFlashHubConfig IRMHFlashConfigManager.HubConfig => HubConfig;

        public void Initialize(string configFile)
        {
            ConfigFile = string.IsNullOrWhiteSpace(configFile) ? DefaultConfigFile : configFile;
            if (File.Exists(ConfigFile))
            {
                HubConfig = ReadConfig(ConfigFile);
            }
            else
            {
                HubConfig = OnCreateHubConfig();
                File.WriteAllText(ConfigFile, JsonConvert.SerializeObject(HubConfig, Formatting.Indented));
            }
            OnValidateAndRepairConfigFile(HubConfig).GetAwaiter().GetResult();
        }

        /// <summary>
        /// What is wrong with a config file (it is missing, unreadable, or names no service, main
        /// database or address to listen on); with checkDatabase, also a database that does not
        /// answer to the config's validation. Empty when nothing is.
        /// </summary>
        public string ValidateConfigFile(string configFile, bool checkDatabase = false)
        {
            try
            {
                if (!File.Exists(configFile))
                    return $"The config file {configFile} does not exist";
                var hubConfig = ReadConfig(configFile);
                if (hubConfig == null || hubConfig.ServiceId == Guid.Empty || string.IsNullOrWhiteSpace(hubConfig.MainDatabaseConnectionString) || hubConfig.InputGateways.Count == 0)
                    return $"The config file {configFile} is not complete";
                if (checkDatabase)
                    OnValidateAndRepairConfigFile(hubConfig).GetAwaiter().GetResult();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return $"The config file {configFile} is not valid: {ex.Message}";
            }
        }

        /// <summary>
        /// Writes the config, as it now stands, to the config file.
        /// </summary>
        public void SaveConfig()
        {
            File.WriteAllText(ConfigFile, JsonConvert.SerializeObject(HubConfig, Formatting.Indented));
        }

        protected virtual string GetDestinationName(Destination destination)
        {
            return destination.Equals(Destination.Central) ? "Central" : $"Store{destination.StoreID}";
        }

        protected virtual string GetDestinationFriendlyName(Destination destination)
        {
            return destination.Equals(Destination.Central) ? "Central" : $"Store {destination.StoreID}";
        }

        protected virtual THubConfig OnCreateHubConfig()
        {
            return new THubConfig { ServiceId = Guid.NewGuid(), RuntimeConfig = new MELDADEXFlashRuntimeConfig() };
        }

        protected virtual Task OnValidateAndRepairConfigFile(THubConfig hubConfig)
        {
            if (hubConfig.RuntimeConfig == null)
            {
                hubConfig.RuntimeConfig = new MELDADEXFlashRuntimeConfig();
            }
            return Task.CompletedTask;
        }

        protected virtual THubConfig ReadConfig(string configFile)
        {
            return JsonConvert.DeserializeObject<THubConfig>(File.ReadAllText(configFile));
        }
    }
}
