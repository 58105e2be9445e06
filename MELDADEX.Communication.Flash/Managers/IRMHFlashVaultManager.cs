using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.Services.Configurations;

namespace MELDADEX.Communication.Flash.Managers
{
    /// <summary>
    /// Keeps the jobs waiting for each destination: one vault each, in the vault folder.
    /// </summary>
    public interface IRMHFlashVaultManager
    {
        void Initialize(string vaultFolder);

        IRMHFlashVault GetVault(MELDADEXFlashVaultConfig vaultConfig);
    }
}
