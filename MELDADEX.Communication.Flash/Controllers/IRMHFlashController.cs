using System.Threading.Tasks;

namespace MELDADEX.Communication.Flash.Controllers
{
    /// <summary>
    /// A hub's controller as the programs beside the service (assistant, setup wizard) use it.
    /// </summary>
    public interface IRMHFlashController
    {
        /// <summary>
        /// The checks (and settings) the service makes before it runs.
        /// </summary>
        Task<bool> Verify();
    }
}
