/*
 * Output gateway that watches its outgoing wires for handshake changes. It records each wire's
 * handshake state and then lets the base handshake run. For every wire whose state changed, it
 * signals a disconnection to the flash context when needed and logs a connect or disconnect event
 * with the store's known version.
 */
using System.Collections.Generic;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralOutputGateway : MELDADEXFlashOutputGateway
    {
        protected override void OnInitialize(MELDADEXFlashOutputGatewayInitArgument argument)
        {
            base.OnInitialize(argument);
        }

        protected override void OnWireHandshake()
        {
            // Keyed by destination, so Add throws if two wires share one destination.
            var oldInfo = new Dictionary<Destination, bool>();
            foreach (var wire in OutputWires)
            {
                oldInfo.Add(wire.ToService.ToDestination, wire.IsHandshake);
            }

            base.OnWireHandshake();

            foreach (var wire in OutputWires)
            {
                if (wire.IsHandshake != oldInfo[wire.ToService.ToDestination])
                {
                    // Only a lost handshake signals the flash context; a new handshake is just
                    // logged.
                    if (!wire.IsHandshake)
                    {
                        FlashContext.GotDisconnectedSignal(wire.ToService.ToDestination);
                    }

                    // The version appears only when a hub status exists for that destination; for
                    // example, Version 2.1 gives "(2.1)", and otherwise the text stays empty.
                    var storeVersion = string.Empty;
                    if (FlashContext.OverseaHubStatuses.ContainsKey(wire.ToService.ToDestination))
                    {
                        var status = FlashContext.OverseaHubStatuses[wire.ToService.ToDestination];
                        storeVersion = $"({status.Version})";
                    }

                    Logger.Event(wire.ToService.ToDestination, CurrentDestination, wire.IsHandshake ? $"Connected to Store {wire.ToService.ToDestination} {storeVersion} successfully" : $"Disconnected from Store {wire.ToService.ToDestination} {storeVersion}");
                }
            }

        }
    }
}
