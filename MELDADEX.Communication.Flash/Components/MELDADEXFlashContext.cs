/*
 * Holds a hub's shared runtime state: its configuration, the vault manager, the status of
 * connected hubs and the destination-to-vault mapping. Initialize must run first, because
 * CurrentDestination, PendingJobsCount and GetRelatedVaults all read Config or the vault manager.
 * Routing goes from a destination, through BreakdownDestination into single stores, to the
 * configured vault of each store.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Managers;
using MELDADEX.Communication.Flash.Models;

namespace MELDADEX.Communication.Flash.Components
{
    public class MELDADEXFlashContext : IRMHFlashContext
    {
        private IRMHFlashVaultManager vaultManager;

        public MELDADEXFlashHubConfig Config { get; private set; }

        public Destination CurrentDestination => Config.Destination;

        /// <summary>
        /// Rebuilt on every read, with one count per configured vault; two vaults with the same
        /// destination make ToDictionary throw.
        /// </summary>
        public IReadOnlyDictionary<Destination, int> PendingJobsCount => Config.Vaults.ToDictionary(o => o.Destination, o => vaultManager.GetVault(o).Count);

        /// <summary>
        /// Keyed by the peer's destination; an entry is written on handshake and removed on
        /// disconnect.
        /// </summary>
        public ConcurrentDictionary<Destination, MELDADEXFlashHubStatus> OverseaHubStatuses { get; } = new ConcurrentDictionary<Destination, MELDADEXFlashHubStatus>();

        /// <summary>
        /// For a destination, the hubs whose vaults take its jobs; at start global distribution
        /// maps to every output hub.
        /// </summary>
        public Dictionary<Destination, List<Destination>> VaultsMapper { get; } = new Dictionary<Destination, List<Destination>>();

        public void Initialize(MELDADEXFlashContextInitArgument argument)
        {
            OnInitialize(argument);
        }

        protected virtual void OnInitialize(MELDADEXFlashContextInitArgument argument)
        {
            Config = argument.Config;
            vaultManager = argument.VaultManager;
            // Needs Config set first; a second Initialize replaces this entry.
            VaultsMapper[Destination.GlobalDistribution] = Config.OutputGateways.Select(o => new Destination(o.StoreID)).ToList();
        }

        public void GotDisconnectedSignal(Destination destination)
        {
            OverseaHubStatuses.TryRemove(destination, out _);
        }

        public IEnumerable<IRMHFlashVault> GetRelatedVaults(Destination destination)
        {
            // Each single destination is matched to the first vault with its StoreID. A store with
            // no vault is skipped, so an unconfigured destination yields an empty list.
            return BreakdownDestination(destination)
                .Select(o => Config.Vaults.FirstOrDefault(v => v.Destination.StoreID == o.StoreID))
                .Where(o => o != null)
                .Select(vaultManager.GetVault)
                .ToList();
        }

        /// <summary>
        /// The single stores a destination stands for.
        /// </summary>
        public IEnumerable<Destination> BreakdownDestination(Destination destination)
        {
            return OnBreakdownDestination(destination);
        }

        protected virtual IEnumerable<Destination> OnBreakdownDestination(Destination destination)
        {
            // By default a destination stands only for itself.
            yield return destination;
        }
    }
}
