using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Communication.Flash.Models;
using MELDADEX.Communication.Flash.Models.DTOPackages;
using MELDADEX.Communication.Flash.Models.VaultEntries;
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
    /// POST api/hub/handshake (another hub shakes hands), POST api/hub/feedbackbogroupstatus
    /// (another hub reports on a group of business objects), POST api/hub/jobs (another hub sends
    /// the jobs for this one), GET api/hub/status (the hubs
    /// connected to this one, for the assistant) and GET/POST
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
            // Extensions may read a request's body synchronously.
            builder.WebHost.ConfigureKestrel(o => o.AllowSynchronousIO = true);
            app = builder.Build();
            app.MapPost("api/hub/handshake", context => Handshake(hub, context));
            // The health check the POS extensions make before each call (ApiConsumerHelper).
            app.MapGet("api/ping", () => "pong");
            app.MapPost("api/hub/feedbackbogroupstatus", context => FeedbackBoGroupStatus(customService, context));
            app.MapPost("api/hub/jobs", Jobs);
            app.MapGet("api/hub/status", context => context.Response.WriteAsync(JsonConvert.SerializeObject(FlashContext.OverseaHubStatuses.Select(o => new MELDADEXFlashOverseaHubStatus { Destination = o.Key.StoreID, Version = o.Value.Version, LastHandshake = o.Value.LastHandshake, CurrentState = MELDADEXFlashNodeStatusEnum.Connected }))));
            app.MapGet("api/extension/{name}/{action}", context => customService.ExecuteApiAction(context, false));
            app.MapPost("api/extension/{name}/{action}", context => customService.ExecuteApiAction(context, true));
            OnMapRoutes(app);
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

        /// <summary>
        /// The routes of the program that runs the hub, beside the hub's own.
        /// </summary>
        protected virtual void OnMapRoutes(WebApplication app)
        {
        }

        protected virtual IRMHHandshakeDataTransferObject OnDeserializeHandshakeDTO(string content)
        {
            return MELDADEXDataTransferObjectExtensions.DeserializeDTOParam<MELDADEXHandshakeDataTransferObject>(content);
        }

        private static async Task FeedbackBoGroupStatus(MELDADEXFlashCustomService customService, HttpContext context)
        {
            string content;
            using (var reader = new StreamReader(context.Request.Body))
            {
                content = await reader.ReadToEndAsync();
            }
            var package = JsonConvert.DeserializeObject<RMHDTOFeedbackBoGroupStatusPackage>(content);
            if (package == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            await Task.Run(() => customService.FeedbackBoGroupStatus(package));
        }

        /// <summary>
        /// Puts the jobs another hub sends (its vault entries for this hub) into this hub's own vault,
        /// for its job processor.
        /// </summary>
        private async Task Jobs(HttpContext context)
        {
            string content;
            using (var reader = new StreamReader(context.Request.Body))
            {
                content = await reader.ReadToEndAsync();
            }
            var entries = JsonConvert.DeserializeObject<List<BusinessObjectHolder>>(content);
            if (entries == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            foreach (var vault in FlashContext.GetRelatedVaults(CurrentDestination))
            {
                foreach (var entry in entries)
                {
                    vault.Insert(entry);
                }
            }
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
