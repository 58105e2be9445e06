/*
 * Checks the assistant's backward-compatibility settings page against the running central service.
 * Store 3 hand-shakes and the dashboard is refreshed first, so the context knows store 3's
 * version. The extension is then initialized on the hub's database, the shared context and a JSON
 * config file in the fixture folder. Reloading builds and writes the store list, and a flag
 * changed, saved and reloaded must persist.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Central.Assistant.Components;
using MELDADEX.Central.Communication.Central.Controllers;
using MELDADEX.Central.Communication.Central.Extension.BackwardCompatibility;
using MELDADEX.Central.Communication.Components;
using MELDADEX.Communication.Flash.Arguments;
using MELDADEX.Communication.Flash.Components.Services.Configurations;
using Xunit;

namespace CentralAssistant.Tests
{
    /// <summary>
    /// The backward-compatibility settings page (024) in the assistant: the extension initialized
    /// as the assistant's controller loads it, and the store list its view model builds when the
    /// page opens.
    /// </summary>
    [Collection("central")]
    public class BackwardCompatibilityPageTests
    {
        private readonly CentralFixture central;

        public BackwardCompatibilityPageTests(CentralFixture central)
        {
            this.central = central;
        }

        [Fact]
        public async Task Opening_the_page_saves_the_stores_with_a_vault_and_keeps_a_store_set_back_to_classic()
        {
            // The handshake and the refresh give the context version 2.1, which store 3's entry is
            // expected to carry as FlashVersion.
            var handshake = "{ \"FromDestination\": 3, \"Destination\": 0, \"Version\": \"2.1\" }";
            (await central.Client.PostAsync("api/hub/handshake", new StringContent(handshake, Encoding.UTF8, "application/json"))).EnsureSuccessStatusCode();
            var context = MELDEZOCentralAssistantContext.Instance;
            context.Initialize(new MELDADEXFlashContextInitArgument { Logger = MELDEZOLogger.Instance, HubConfig = central.HubConfig, VaultManager = MELDEZOCentralController.Instance.VaultManager });
            await context.RefreshDashboardData();
            // Kept in the fixture folder so that it is deleted with it.
            var file = Path.Combine(central.Folder, "BackwardCompatibility.json");
            var extension = new BackwardCompatibilityAssistantExtension();
            extension.Initialize(new MELDADEXFlashExtensionInitArgument
            {
                ConnectionString = central.HubConfig.MainDatabaseConnectionString,
                Logger = MELDEZOLogger.Instance,
                FlashContext = context,
                ExtensionConfig = new MELDADEXFlashExtensionConfiguration(file)
            });

            // ReloadConfig both builds the list from the stores and writes the file, as the
            // File.ReadAllText check below shows.
            extension.SettingViewModel.ReloadConfig();

            // Stores 3 and 5 are active and have a vault; store 7 is inactive and has none.
            var stores = extension.SettingViewModel.Config.StoreConfigs.OrderBy(o => o.StoreId).ToList();
            // Store 5 has no FlashVersion because it never hand-shook; store 7 is left out because
            // it is inactive.
            Assert.Equal(new[] { (3, "Store 3", true, "2.1"), (5, "Store 5", true, null) }, stores.Select(o => (o.StoreId, o.StoreName, o.Upgraded, o.FlashVersion)));
            Assert.Contains("\"StoreId\": 5", File.ReadAllText(file));

            // stores[1] is store 5 because the list is ordered by StoreId.
            stores[1].Upgraded = false;
            extension.SettingViewModel.SaveConfig();
            // Reloading after the save must keep the false flag rather than setting store 5 back
            // to upgraded.
            extension.SettingViewModel.ReloadConfig();

            Assert.False(extension.SettingViewModel.Config.StoreConfigs.Single(o => o.StoreId == 5).Upgraded);
        }
    }
}
