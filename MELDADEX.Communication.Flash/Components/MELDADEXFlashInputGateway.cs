using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Framework.Extensions;
using MELDADEX.Framework.Structural.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace MELDADEX.Communication.Flash.Components
{
    /// <summary>
    /// The hub's HTTP side, on the addresses its config lists under InputGateways:
    /// POST api/hub/handshake (another hub shakes hands) and GET/POST
    /// api/extension/{name}/{action} (the API extensions).
    /// </summary>
    public class MELDADEXFlashInputGateway : MELDADEXFlashServiceComponent
    {
        private WebApplication app;

        public async Task Start(MELDADEXFlashHub hub, MELDADEXFlashCustomService customService)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            var urls = Config.InputGateways.Select(o => o.FullUrl).ToArray();
            builder.WebHost.UseUrls(urls);
            app = builder.Build();
            app.MapPost("api/hub/handshake", context => Handshake(hub, context));
            // The health check the POS extensions make before each call (ApiConsumerHelper).
            app.MapGet("api/ping", () => "pong");
            app.MapGet("api/extension/{name}/{action}", context => customService.ExecuteApiAction(context, false));
            app.MapPost("api/extension/{name}/{action}", context => customService.ExecuteApiAction(context, true));
            await app.StartAsync();
            Logger.Info($"Listening on {string.Join(", ", urls)}");
        }

        public Task WaitForShutdown()
        {
            return app.WaitForShutdownAsync();
        }

        public Task Stop()
        {
            return app.StopAsync();
        }

        protected virtual IRMHHandshakeDataTransferObject OnDeserializeHandshakeDTO(string content)
        {
            return MELDADEXDataTransferObjectExtensions.DeserializeDTOParam<MELDADEXHandshakeDataTransferObject>(content);
        }

        /// <summary>
        /// Answers an accepted handshake with this hub's own, a refused one with the hub's status
        /// code and message.
        /// </summary>
        private async Task Handshake(MELDADEXFlashHub hub, HttpContext context)
        {
            string content;
            using (var reader = new StreamReader(context.Request.Body))
            {
                content = await reader.ReadToEndAsync();
            }
            var package = OnDeserializeHandshakeDTO(content);
            if (package == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            var result = await hub.OverseaHandshake(package);
            context.Response.StatusCode = (int)result.StatusCode;
            await context.Response.WriteAsync(result.IsSuccess ? JsonConvert.SerializeObject(hub.CreateHandshakeDTO(package.FromDestination)) : result.Message ?? string.Empty);
        }
    }
}
