/*
 * Hands an output gateway the hub and the service proxy manager at initialization.
 */
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Managers;

namespace MELDADEX.Communication.Flash.Arguments
{
    public class MELDADEXFlashOutputGatewayInitArgument
    {
        public MELDADEXFlashHub Hub { get; set; }

        public MELDADEXFlashServiceProxyManager ProxyManager { get; set; }
    }
}
