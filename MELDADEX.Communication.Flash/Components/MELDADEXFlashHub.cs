/*
 * Builds, reads and answers the handshake packages that hubs exchange. CreateHandshakeDTO stamps
 * this hub's destination and assembly version. The public DeserializeHandshakeDTO and
 * OverseaHandshake pass the call to overridable methods, and the default handshake records the
 * peer in the context's status table.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Models;
using MELDADEX.Framework.Extensions;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.Structural.Models;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// The hub: accepts or refuses the other hubs that shake hands with it, whichever side opened
    /// the connection.
    /// </summary>
    public class MELDADEXFlashHub : MELDADEXFlashServiceComponent
    {
        /// <summary>
        /// Taken from the assembly that holds MELDADEXFlashHub, so a subclass in another assembly
        /// still reports this version.
        /// </summary>
        public string Version => typeof(MELDADEXFlashHub).Assembly.GetName().Version.ToString();

        public IRMHHandshakeDataTransferObject DeserializeHandshakeDTO(string content)
        {
            return OnDeserializeHandshakeDTO(content);
        }

        public Task<IRMHServiceResult> OverseaHandshake(IRMHHandshakeDataTransferObject package)
        {
            return OnOverseaHandshake(package);
        }

        /// <summary>
        /// This hub's own handshake to another hub.
        /// </summary>
        public IRMHHandshakeDataTransferObject CreateHandshakeDTO(int toDestination)
        {
            return new MELDADEXHandshakeDataTransferObject { FromDestination = (int)CurrentDestination, Destination = toDestination, Version = Version };
        }

        protected virtual IRMHHandshakeDataTransferObject OnDeserializeHandshakeDTO(string content)
        {
            return MELDADEXDataTransferObjectExtensions.DeserializeDTOParam<MELDADEXHandshakeDataTransferObject>(content);
        }

        protected virtual Task<IRMHServiceResult> OnOverseaHandshake(IRMHHandshakeDataTransferObject package)
        {
            // The default accepts every peer without checking its version, and overwrites any
            // earlier status with the new version and the local time.
            FlashContext.OverseaHubStatuses[new Destination(package.FromDestination)] = new MELDADEXFlashHubStatus { Version = package.Version, LastHandshake = DateTime.Now };
            return Task.FromResult(ServiceResults.Success());
        }
    }
}
