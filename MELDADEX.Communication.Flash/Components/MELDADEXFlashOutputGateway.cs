using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// Connects this hub to the hubs its config lists under OutputGateways and shakes hands with
    /// each of them every RuntimeConfig.HandshakeInterval seconds; the hub accepts or refuses the
    /// answer. Each second it sends each accepting hub the jobs of that hub's vault.
    /// </summary>
    public class MELDADEXFlashOutputGateway : MELDADEXFlashServiceComponent
    {
        private MELDADEXFlashHub hub;
        private CancellationTokenSource cancellation;

        public List<MELDADEXFlashOutputWire> OutputWires { get; } = new List<MELDADEXFlashOutputWire>();

        public void Initialize(MELDADEXFlashOutputGatewayInitArgument argument)
        {
            OnInitialize(argument);
        }

        protected virtual void OnInitialize(MELDADEXFlashOutputGatewayInitArgument argument)
        {
            hub = argument.Hub;
            foreach (var gateway in Config.OutputGateways)
            {
                OutputWires.Add(new MELDADEXFlashOutputWire { ToService = argument.ProxyManager.GetServiceProxy(gateway) });
            }
        }

        public void Start()
        {
            if (OutputWires.Count == 0)
            {
                return;
            }
            cancellation = new CancellationTokenSource();
            var token = cancellation.Token;
            Task.Run(async () =>
            {
                var handshake = DateTime.MinValue;
                while (!token.IsCancellationRequested)
                {
                    if (DateTime.UtcNow >= handshake)
                    {
                        OnWireHandshake();
                        handshake = DateTime.UtcNow.AddSeconds(Config.RuntimeConfig.HandshakeInterval);
                    }
                    try
                    {
                        SendJobs();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    await Task.Delay(1000, token).ContinueWith(_ => { });
                }
            });
        }

        public void Stop()
        {
            cancellation?.Cancel();
        }

        /// <summary>
        /// Sends a report on a group to the hub of the destination over its wire; whether it took it.
        /// </summary>
        public bool FeedbackBoGroupStatus(Destination destination, RMHDTOFeedbackBoGroupStatusPackage package)
        {
            var wire = OutputWires.FirstOrDefault(o => o.ToService.ToDestination == destination);
            return wire != null && wire.ToService.FeedbackBoGroupStatus(JsonConvert.SerializeObject(package));
        }

        /// <summary>
        /// Over each wire whose handshake succeeded, the oldest jobs of the vault of its hub (up to
        /// RuntimeConfig.BoProcessorBatchSize), removed once that hub has put them in its vault.
        /// </summary>
        private void SendJobs()
        {
            foreach (var wire in OutputWires.Where(o => o.IsHandshake))
            {
                foreach (var vault in FlashContext.GetRelatedVaults(wire.ToService.ToDestination))
                {
                    var entries = vault.GetTopAvailableBO(Config.RuntimeConfig.BoProcessorBatchSize).ToList();
                    if (entries.Count == 0 || !wire.ToService.SendJobs(JsonConvert.SerializeObject(entries)))
                    {
                        continue;
                    }
                    foreach (var entry in entries)
                    {
                        vault.Delete<BusinessObjectHolder>(entry.SyncGuid);
                    }
                    Logger.Event(CurrentDestination, wire.ToService.ToDestination, $"Sent {entries.Count} jobs.");
                }
            }
        }

        protected virtual void OnWireHandshake()
        {
            foreach (var wire in OutputWires)
            {
                var request = hub.CreateHandshakeDTO(wire.ToService.ToDestination.StoreID);
                var answer = wire.ToService.Handshake(JsonConvert.SerializeObject(request));
                var package = answer == null ? null : hub.DeserializeHandshakeDTO(answer);
                wire.IsHandshake = package != null && hub.OverseaHandshake(package).GetAwaiter().GetResult().IsSuccess;
            }
        }
    }
}
