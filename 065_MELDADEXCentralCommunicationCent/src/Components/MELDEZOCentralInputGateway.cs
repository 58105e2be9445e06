/*
 * Input gateway that reads store handshakes with the same IsStoreActive content test as the hub.
 * When routes are mapped, it registers two controllers, each bound to the main database connection
 * string.
 */
using MELDADEX.Central.Communication.Central.Controllers;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Framework.Extensions;
using MELDADEX.Framework.Helpers;
using MELDADEX.Framework.Structural.Models;
using Microsoft.AspNetCore.Builder;

namespace MELDADEX.Central.Communication.Central.Components
{
    public class MELDEZOCentralInputGateway : MELDADEXFlashInputGateway
    {
        protected override IRMHHandshakeDataTransferObject OnDeserializeHandshakeDTO(string content)
        {
            if (!string.IsNullOrWhiteSpace(content) && content.Contains("IsStoreActive"))
            {
                return MELDADEXDataTransferObjectExtensions.DeserializeDTOParam<MELDEZOHandshakeDataTransferObject>(content);
            }
            return base.OnDeserializeHandshakeDTO(content);
        }

        /// <summary>
        /// The central routes the tills call beside the hub's: customer look-ups and the store's global catalog.
        /// </summary>
        protected override void OnMapRoutes(WebApplication app)
        {
            // Both controllers are created anew here and take their connection string from Config,
            // so Config must be loaded before routes are mapped.
            new LookupCustomerController(Config.MainDatabaseConnectionString).Map(app);
            new GuidsController(Config.MainDatabaseConnectionString).Map(app);
        }
    }
}
