using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Communication.Flash.Models;
using MELDADEX.Framework.Logger;
using Newtonsoft.Json;

namespace MELDADEX.Central.Communication.Services
{
    /// <summary>
    /// The hub as the assistant sees it from beside the service: its config and vaults (the
    /// service's files), and, every RefreshInterval milliseconds, what the running service says of
    /// the hubs connected to it (GET api/hub/status at its first input gateway), handed to the
    /// dashboard as a MELDEZODashboardDataPackage.
    /// </summary>
    public class MELDEZOAssistantContext : MELDADEXFlashContext
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        private Timer timer;

        public int RefreshInterval { get; set; } = 5000;

        public IRMHLogger Logger { get; private set; }

        public MELDEZODashboardDataPackage DashboardData { get; private set; }

        public event Action<MELDEZODashboardDataPackage> DashboardDataChanged;

        protected override void OnInitialize(MELDADEXFlashContextInitArgument argument)
        {
            base.OnInitialize(argument);
            Logger = argument.Logger;
            timer = new Timer(async _ => await RefreshInBackground(), null, 0, RefreshInterval);
        }

        public async Task<MELDEZODashboardDataPackage> RefreshDashboardData()
        {
            var connected = await GetConnectedHubs();
            var package = new MELDEZODashboardDataPackage { IsServiceRunning = connected != null };
            package.OverseaHubStatuses.AddRange(connected ?? new List<MELDADEXFlashOverseaHubStatus>());
            package.OverseaHubStatuses.AddRange(Config.OutputGateways.Where(o => package.OverseaHubStatuses.All(s => s.Destination != o.StoreID))
                .Select(o => new MELDADEXFlashOverseaHubStatus { Destination = o.StoreID, CurrentState = MELDADEXFlashNodeStatusEnum.Disconnected }));
            package.PendingJobsCount = PendingJobsCount.ToDictionary(o => o.Key.StoreID, o => o.Value);
            // The context's own statuses (which the assistant extensions read) are the connected hubs.
            foreach (var key in OverseaHubStatuses.Keys.Where(o => connected?.Any(s => s.Destination == o.StoreID) != true))
            {
                OverseaHubStatuses.TryRemove(key, out _);
            }
            foreach (var status in connected ?? new List<MELDADEXFlashOverseaHubStatus>())
            {
                OverseaHubStatuses[new Destination(status.Destination)] = status;
            }
            DashboardData = package;
            DashboardDataChanged?.Invoke(package);
            return package;
        }

        /// <summary>
        /// A round of the timer: what goes wrong (a widget's query on a database that does not
        /// answer) is logged, and the next round is tried.
        /// </summary>
        private async Task RefreshInBackground()
        {
            try
            {
                await RefreshDashboardData();
            }
            catch (Exception ex)
            {
                Logger?.Error(ex);
            }
        }

        /// <summary>
        /// The hubs the service is connected to; null when the service does not answer.
        /// </summary>
        private async Task<List<MELDADEXFlashOverseaHubStatus>> GetConnectedHubs()
        {
            var input = Config.InputGateways.FirstOrDefault();
            if (input == null)
            {
                return null;
            }
            try
            {
                return JsonConvert.DeserializeObject<List<MELDADEXFlashOverseaHubStatus>>(await client.GetStringAsync(input.FullUrl + "api/hub/status"));
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                return null;
            }
        }
    }
}
