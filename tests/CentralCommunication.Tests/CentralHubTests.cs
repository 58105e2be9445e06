/*
 * Exercises the running central hub from outside. The tests read the configuration the hub wrote
 * into its database, post handshakes as a store would, call extension routes over HTTP, and drop
 * jobs into the central vault folder or send them through a store hub. They then poll the database
 * until the hub has applied those jobs. Every test shares the one service started by the
 * collection fixture, so data is kept apart with fresh GUIDs rather than cleaned up. Department
 * builds the single-job business object that the job tests feed in.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Communication.Flash.Components;
using MELDADEX.Communication.Flash.Models.VaultEntries;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The central hub as store hubs and clients reach it.
    /// </summary>
    [Collection("central service")]
    public class CentralHubTests
    {
        private readonly CentralServiceFixture service;

        public CentralHubTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void Starting_the_hub_puts_the_central_database_in_central_mode_at_its_address()
        {
            // The configuration is stored as XML in a column and cast to text so XElement can
            // parse it. CentralMode, ServerURL and HubURL must already be written by the time the
            // fixture's startup probe has succeeded.
            var configuration = XElement.Parse((string)service.Scalar("SELECT CAST(XmlData AS NVARCHAR(MAX)) FROM ConfigurationExt"));

            Assert.Equal("1", (string)configuration.Element("CentralMode"));
            Assert.Equal(service.Client.BaseAddress.ToString(), (string)configuration.Element("ServerURL"));
            Assert.Equal(service.Client.BaseAddress.ToString(), (string)configuration.Element("HubURL"));
        }

        [Theory]
        [InlineData(false, HttpStatusCode.Forbidden)]
        [InlineData(true, HttpStatusCode.OK)]
        public async Task A_store_whose_handshake_says_it_is_not_active_is_refused(bool isStoreActive, HttpStatusCode expected)
        {
            // Doubled braces are literal JSON braces in the interpolated string. bool.ToString
            // gives True or False, which is lowered because JSON accepts only true and false.
            // Store 5 greets destination 0, the central side.
            var handshake = $"{{ \"FromDestination\": 5, \"Destination\": 0, \"Version\": \"1.0\", \"IsStoreActive\": {isStoreActive.ToString().ToLower()} }}";

            var response = await service.Client.PostAsync("api/hub/handshake", new StringContent(handshake, Encoding.UTF8, "application/json"));

            Assert.Equal(expected, response.StatusCode);
            if (isStoreActive)
            {
                // An accepted handshake is answered from central's side, so FromDestination in the
                // reply is 0.
                Assert.Equal(0, (int)JObject.Parse(await response.Content.ReadAsStringAsync())["FromDestination"]);
            }
        }

        [Fact]
        public async Task An_extension_is_found_by_its_name_in_any_case_and_an_unknown_one_is_not()
        {
            // The route spells the extension name in its own mixed case, and ilc=none matches
            // nothing, so a found extension answers an empty JSON array.
            var known = await service.Client.GetAsync("api/extension/ReturnsAndAvailabilty/StoreAvailability?ilc=none");
            var unknown = await service.Client.GetAsync("api/extension/nosuchextension/ping");

            Assert.Equal(HttpStatusCode.OK, known.StatusCode);
            Assert.Equal("[]", await known.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
        }

        [Fact]
        public async Task A_job_for_central_that_fails_stays_in_its_vault_with_its_error_logged()
        {
            var central = new MELDADEXFlashVault(Destination.Central, Path.Combine(service.VaultFolder, "0"));
            var failing = Department("NoSuchTable");
            var applied = Department("Department");
            var errors = new StringWriter();
            var console = Console.Error;
            // The hub reports a failed job on standard error, so the stream is captured here. The
            // finally block restores it even when the wait below times out.
            Console.SetError(errors);
            try
            {
                // The failing job targets a table the database lacks and is inserted first. The
                // wait below is on the later, good job.
                central.Insert(new BusinessObjectHolder { SyncGuid = failing.SyncGuid, Destination = Destination.Central }.Assign(failing));
                central.Insert(new BusinessObjectHolder { SyncGuid = applied.SyncGuid, Destination = Destination.Central }.Assign(applied));

                // Department stores the job's SyncGuid in Code, so one row with that code means
                // the good job was applied.
                await CentralServiceFixture.WaitFor(() => Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM Department WHERE Code = '{applied.SyncGuid}'")) == 1);
            }
            finally
            {
                Console.SetError(console);
            }

            Assert.Contains($"Job {failing.SyncGuid} (Department added) could not be applied", errors.ToString());
            // Other tests' jobs may sit in the same vault, so only these two GUIDs are kept. The
            // failed job must still be there and the applied one gone.
            Assert.Equal(new[] { failing.SyncGuid }, central.GetTopAvailableBO(int.MaxValue).Select(o => o.SyncGuid).Where(o => o == failing.SyncGuid || o == applied.SyncGuid));
            // Removing the failed job leaves the shared central vault without it for the rest of
            // the run.
            central.Delete<BusinessObjectHolder>(failing.SyncGuid);
        }

        [Fact]
        public async Task A_store_job_for_central_goes_over_the_store_hub_wire_and_is_applied()
        {
            // The store hub is reached on StoreHubPort, the output gateway the fixture's config
            // lists for StoreHub.StoreId.
            var store = StoreHub.Start(service);
            var department = Department("Department");

            // The job goes through the hub proxy with central as its destination, so it arrives
            // over the hub connection rather than through the vault folder.
            await store.HubProxy.AddJobToHolder(department, department.SyncGuid, Destination.Central);

            await CentralServiceFixture.WaitFor(() => Convert.ToInt32(service.Scalar($"SELECT COUNT(*) FROM Department WHERE Code = '{department.SyncGuid}'")) == 1);
        }

        /// <summary>
        /// A store's new department, as a job into the table.
        /// </summary>
        internal static BusinessObject Department(string table)
        {
            // One GUID serves as the object's SyncGuid, the job's SyncGuid and the Code value, so
            // callers can find the resulting row by it.
            var syncGuid = Guid.NewGuid();
            // The table comes from the caller, so passing a table the database lacks gives a job
            // that cannot be applied.
            var job = new Job { Table = table, Operation = JobOperation.Insert, SyncGuid = syncGuid };
            job.Fields.Add(new Field { Name = "Code", Type = SqlDbType.NVarChar, Value = syncGuid.ToString() });
            return new BusinessObject { SyncGuid = syncGuid, Name = "Department added", Jobs = { job } };
        }
    }
}
