using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Net;
using System.Net.Http;
using MELDADEX.Central.Communications.Common.Extensions;
using MELDADEXDemoCentralServerUpdateItemExtensionV2;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The classic central server's part, done here as that host does it: the demo extension (043)
    /// found through MEF in its assembly, given the database, and handed a posted item.
    /// </summary>
    [Collection("store database")]
    public class ClassicCentralTests
    {
        [Fact]
        public void An_item_posted_to_the_demo_extension_becomes_an_item_job_for_every_store()
        {
            // The holder of a fresh classic host, not yet started (the store's sync client started it in this process).
            MELDADEX.Central.Communication.ObjectFactory.DataFactory.Initialize(null, 0);
            var container = new CompositionContainer(new AssemblyCatalog(typeof(CentralWebApiExtension).Assembly));
            var extension = container.GetExportedValues<IRMHCServerExtension>().Single(o => o.Name == "demoextension");
            ((IRMHCServerExtensionSupportDatabase)extension).ConnectionString = StoreDatabase.ConnectionString;

            var response = extension.ExecutePostAction(new HttpRequestMessage(), "PostItem", "{ \"ItemModel\": { \"ItemLookupCode\": \"DEMO-LAMP\", \"Description\": \"Demo lamp\", \"Price\": 12.5 } }");

            Assert.Equal(HttpStatusCode.Accepted, response.StatusCode);
            foreach (var store in new[] { 11, 12 })
            {
                var item = StoreDatabase.Holder(store).SelectMany(o => o.Jobs).Single(o => o.Table == "Item");
                Assert.Equal("DEMO-LAMP", item.Fields.Single(o => o.IsSyncKey).Value);
            }
        }
    }
}
