/*
 * Keeps one MELDADEXFlashServiceProxy per gateway URL and hands back that same proxy on every
 * later request.
 */
using System.Collections.Concurrent;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Components.Services.Configurations;

namespace MELDADEX.Communication.Flash.Managers
{
    /// <summary>
    /// One proxy for each other hub, by address.
    /// </summary>
    public class MELDADEXFlashServiceProxyManager
    {
        private readonly ConcurrentDictionary<string, MELDADEXFlashServiceProxy> proxies = new ConcurrentDictionary<string, MELDADEXFlashServiceProxy>();

        public MELDADEXFlashServiceProxy GetServiceProxy(MELDADEXFlashGatewayConfig gateway)
        {
            // Keyed by FullUrl alone, so a gateway with the same URL but another StoreID gets the
            // proxy built for the first one; under concurrent calls the factory may run twice, but
            // only one proxy is stored and returned.
            return proxies.GetOrAdd(gateway.FullUrl, url => new MELDADEXFlashServiceProxy(new Destination(gateway.StoreID), url));
        }
    }
}
