/*
 * Exercises the assistant's dashboard against the in-process central service from CentralFixture.
 * The first test makes store 3 hand-shake over HTTP and puts one job in its vault. It then
 * initializes the shared assistant context with the running hub's config and vault manager, and
 * checks the dashboard package and the jobs and stores widgets fed from it. The second test seeds
 * worksheets in the database and checks that the worksheet widget counts them only when the
 * package reports a running service.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard;
using MELDADEX.Central.Communication.Central.Assistant.Components;
using MELDADEX.Central.Communication.Central.Assistant.ViewModels;
using MELDADEX.Central.Communication.Central.Controllers;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using MELDADEX.Communication.Flash.Enums;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using Xunit;

namespace CentralAssistant.Tests
{
    /// <summary>
    /// The Central Assistant's dashboard (073): its context, initialized as its controller does
    /// once the central controller has read the service's config, and its widgets.
    /// </summary>
    [Collection("central")]
    public class AssistantTests
    {
        /// <summary>
        /// Shared by every test in the "central" collection, so the database and the service are
        /// the same for all of them.
        /// </summary>
        private readonly CentralFixture central;

        public AssistantTests(CentralFixture central)
        {
            this.central = central;
        }

        [Fact]
        public async Task The_dashboard_shows_the_running_service_its_store_hubs_and_the_jobs_waiting()
        {
            // Store 3 announces itself to the central (destination 0) with version 2.1, which is
            // why it is expected below as Connected with that version.
            var handshake = "{ \"FromDestination\": 3, \"Destination\": 0, \"Version\": \"2.1\" }";
            (await central.Client.PostAsync("api/hub/handshake", new StringContent(handshake, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
            // One job in store 3's vault: the single pending job the jobs widget must count.
            MELDEZOCentralController.Instance.VaultManager.GetVault(new MELDADEXFlashVaultConfig { Destination = new Destination(3) })
                .Insert(new BusinessObjectHolder { SyncGuid = Guid.NewGuid(), Destination = new Destination(3) });
            var context = MELDEZOCentralAssistantContext.Instance;
            // The context is initialized with the live hub config and vault manager before
            // RefreshDashboardData is called.
            context.Initialize(new MELDADEXFlashContextInitArgument { Logger = MELDEZOLogger.Instance, HubConfig = central.HubConfig, VaultManager = MELDEZOCentralController.Instance.VaultManager });

            var package = await context.RefreshDashboardData();

            Assert.True(package.IsServiceRunning);
            var store3 = package.OverseaHubStatuses.Single(o => o.Destination == 3);
            Assert.Equal((MELDADEXFlashNodeStatusEnum.Connected, "2.1"), (store3.CurrentState, store3.Version));
            // Store 5 is in the config's output gateways but never hand-shakes, so it stays
            // Disconnected.
            Assert.Equal(MELDADEXFlashNodeStatusEnum.Disconnected, package.OverseaHubStatuses.Single(o => o.Destination == 5).CurrentState);
            // The context also keeps the hub statuses itself, keyed by Destination.
            Assert.Equal("2.1", context.OverseaHubStatuses[new Destination(3)].Version);
            var jobs = new JobsWidgetViewModel { AssistantContext = context };
            await jobs.NotifyDataChanged(package);
            Assert.Equal(1, jobs.TotalPending);

            // The stores widget counts the active stores when its view loads, and the connected
            // ones from each round of data.
            var stores = new StoresWidgetViewModel { AssistantContext = context };
            // The polling loop below assumes the count is not ready when ViewLoaded returns. It
            // tries up to 50 times, 100 ms apart, feeding the package each round until Total is
            // set.
            stores.ViewLoaded();
            for (var i = 0; i < 50 && stores.Total == 0; i++)
            {
                await Task.Delay(100);
                await stores.NotifyDataChanged(package);
            }
            // Stores 3 and 5 are active and store 7 is inactive, giving Total 2. Of those only
            // store 3 has hand-shaken, so one is connected and one disconnected.
            Assert.Equal((2, 1, 1), (stores.Total, stores.Connected, stores.Disconnected));
        }

        [Fact]
        public async Task The_worksheet_widget_counts_past_due_processed_and_processing_worksheets_while_the_service_runs()
        {
            // Five style-330 worksheets: one dated two days back and four dated today, with
            // statuses 2, 2, 2, 3 and 1 in insert order.
            central.Execute("INSERT INTO Worksheet (Style, EffectiveDate, Status) VALUES (330, DATEADD(day, -2, GETDATE()), 2), (330, GETDATE(), 2), (330, GETDATE(), 2), (330, GETDATE(), 3), (330, GETDATE(), 1)");
            var worksheets = new WorksheetWidgetViewModel { AssistantContext = MELDEZOCentralAssistantContext.Instance };
            MELDEZOCentralAssistantContext.Instance.Initialize(new MELDADEXFlashContextInitArgument { Logger = MELDEZOLogger.Instance, HubConfig = central.HubConfig, VaultManager = MELDEZOCentralController.Instance.VaultManager });

            // With the service reported as stopped, the widget leaves WorksheetInfo null.
            await worksheets.NotifyDataChanged(new MELDEZODashboardDataPackage { IsServiceRunning = false });
            Assert.Null(worksheets.WorksheetInfo);

            await worksheets.NotifyDataChanged(new MELDEZODashboardDataPackage { IsServiceRunning = true });
            // These counts must come from the five rows above; other worksheets in the shared
            // database would change them.
            Assert.Equal((1, 2, 1), (worksheets.WorksheetInfo.PastDue, worksheets.WorksheetInfo.Processed, worksheets.WorksheetInfo.Processing));
        }
    }
}
