using System.Collections.Concurrent;
using System.IO;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.Services.Configurations;

namespace MELDADEX.Communication.Flash.Managers
{
    public class MELDADEXFlashVaultManager : IRMHFlashVaultManager
    {
        #region [singleton]
        private static MELDADEXFlashVaultManager instance;
        public static MELDADEXFlashVaultManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MELDADEXFlashVaultManager();
                }
                return instance;
            }
        }
        #endregion

        private readonly ConcurrentDictionary<int, IRMHFlashVault> vaults = new ConcurrentDictionary<int, IRMHFlashVault>();

        public string VaultFolder { get; private set; }

        /// <summary>
        /// The folder may be written the Windows way; backslashes are separators here too.
        /// </summary>
        public void Initialize(string vaultFolder)
        {
            VaultFolder = vaultFolder.Replace('\\', Path.DirectorySeparatorChar);
            vaults.Clear();
        }

        /// <summary>
        /// The vault of the destination, in the sub-folder named after its store ID.
        /// </summary>
        public IRMHFlashVault GetVault(MELDADEXFlashVaultConfig vaultConfig)
        {
            return vaults.GetOrAdd(vaultConfig.Destination.StoreID, id => new MELDADEXFlashVault(vaultConfig.Destination, Path.Combine(VaultFolder, id.ToString())));
        }
    }
}
