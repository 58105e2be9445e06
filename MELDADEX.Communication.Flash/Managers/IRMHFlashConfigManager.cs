/*
 * Declares a config manager contract: Initialize takes a config file path, ConfigFile and
 * HubConfig expose its state, and SaveConfig persists it.
 */
using MELDADEX.Communication.Flash.Components.Services.Configurations;

namespace MELDADEX.Communication.Flash.Managers
{
    public interface IRMHFlashConfigManager
    {
        string ConfigFile { get; }

        MELDADEXFlashHubConfig HubConfig { get; }

        void Initialize(string configFile);

        void SaveConfig();
    }
}
