/*
 * Hub that screens store handshakes. A handshake whose content mentions IsStoreActive is read as
 * the central's own handshake type. If that package reports an inactive store, the hub logs an
 * event naming the sender and target and answers with a Forbidden server error instead of running
 * the base handshake.
 */
using System.Net;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Framework.Extensions;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.Structural.Models;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralHub : MELDADEXFlashHub
    {
        protected override async Task<IRMHServiceResult> OnOverseaHandshake(IRMHHandshakeDataTransferObject package)
        {
            if (package is MELDEZOHandshakeDataTransferObject rCPackage && !rCPackage.IsStoreActive)
            {
                var message = $"Store {package.FromDestination} has invalid license.";
                Logger.Event(package.FromDestination.ToString(), package.Destination.ToString(), message);
                return ServiceResults.ServerError(message, HttpStatusCode.Forbidden);
            }
            return await base.OnOverseaHandshake(package);
        }

        protected override IRMHHandshakeDataTransferObject OnDeserializeHandshakeDTO(string content)
        {
            // The check is a plain substring test, so any payload containing that word takes this
            // path, even inside a value. Null, empty or whitespace content goes to the base
            // deserializer.
            if (!string.IsNullOrWhiteSpace(content) && content.Contains("IsStoreActive"))
            {
                return MELDADEXDataTransferObjectExtensions.DeserializeDTOParam<MELDEZOHandshakeDataTransferObject>(content);
            }
            return base.OnDeserializeHandshakeDTO(content);
        }
    }
}
