using System.Collections.Concurrent;
using System.Collections.Generic;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Models;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// What the parts of a running hub share: its config and destination, the other hubs it has
    /// shaken hands with, and its vaults with the jobs waiting in each.
    /// </summary>
    public interface IRMHFlashContext
    {
        void Initialize(MELDADEXFlashContextInitArgument argument);

        MELDADEXFlashHubConfig Config { get; }

        Destination CurrentDestination { get; }

        ConcurrentDictionary<Destination, MELDADEXFlashHubStatus> OverseaHubStatuses { get; }

        /// <summary>
        /// The number of jobs waiting in the vault of each destination.
        /// </summary>
        IReadOnlyDictionary<Destination, int> PendingJobsCount { get; }

        /// <summary>
        /// The vaults of the single destinations that a destination stands for.
        /// </summary>
        IEnumerable<IRMHFlashVault> GetRelatedVaults(Destination destination);

        void GotDisconnectedSignal(Destination destination);
    }
}
