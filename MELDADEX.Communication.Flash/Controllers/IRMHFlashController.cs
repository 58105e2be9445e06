using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Communication.Flash.Controllers
{
    /// <summary>
    /// A hub's controller as the programs beside the service (assistant, setup wizard) use it.
    /// </summary>
    public interface IRMHFlashController
    {
        IRMHFlashConfigManager ConfigManager { get; }

        IRMHFlashVaultManager VaultManager { get; }

        void Initialize(MELDADEXFlashControllerInitArgument argument);

        /// <summary>
        /// The checks (and settings) the service makes before it runs.
        /// </summary>
        Task<bool> Verify();
    }
}
