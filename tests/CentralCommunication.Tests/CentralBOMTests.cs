/*
 * Calls the AR remoting extension's exec action, which runs an AR business object named in the
 * request and returns its result as Base64 of a BinaryFormatter stream. The tests insert an
 * account group and read it back through exec, and check the status codes for an unknown object
 * type and for an empty body.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.RMS.AR.BO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The AR remoting API (070, RMHCAR): an AR business object run by name through exec.
    /// </summary>
    [Collection("central service")]
    public class CentralBOMTests
    {
        private readonly CentralServiceFixture service;

        public CentralBOMTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>
        /// Posts the body as JSON to exec and returns the response unchecked, so each test can
        /// assert on its status.
        /// </summary>
        private Task<HttpResponseMessage> Exec(string body) =>
            service.Client.PostAsync("api/extension/rmhcar/exec", new StringContent(body, Encoding.UTF8, "application/json"));

        [Fact]
        public async Task Exec_selects_the_account_groups_through_the_AR_object()
        {
            // ping answering "1" confirms the extension answers before exec is tried.
            Assert.Equal("1", await service.Client.GetStringAsync("api/extension/rmhcar/ping"));
            var id = Convert.ToInt32(service.Scalar("INSERT INTO AR_AccountGroup (Description, CreditLimit, PayTermsID) VALUES ('Wholesale', 2500, 3); SELECT CAST(SCOPE_IDENTITY() AS int)"));

            // Action 0 with the new group's ID as Key selects that group.
            var response = await Exec($"{{ \"Type\": \"aoAccountGroup\", \"Action\": 0, \"Key\": \"{id}\" }}");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // Data is a Base64 string holding the serialized array.
            var data = Convert.FromBase64String((string)JObject.Parse(await response.Content.ReadAsStringAsync())["Data"]);
#pragma warning disable SYSLIB0011
            // SYSLIB0011 marks BinaryFormatter as obsolete; the warning is turned off only around
            // this call.
            var groups = (lorAccountGroup[])new BinaryFormatter().Deserialize(new MemoryStream(data));
#pragma warning restore SYSLIB0011
            var group = Assert.Single(groups);
            // The group's Description comes back as Name on the business object.
            Assert.Equal("Wholesale", group.Name);
            Assert.Equal(2500m, group.CreditLimit);
            Assert.Equal(3, group.PayTermsID);
        }

        [Fact]
        public async Task Exec_fails_for_an_unknown_object_and_refuses_a_missing_request()
        {
            // An unknown type answers 417 Expectation Failed; an empty body answers 400.
            Assert.Equal(HttpStatusCode.ExpectationFailed, (await Exec("{ \"Type\": \"aoNoSuchObject\", \"Action\": 0 }")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await Exec("")).StatusCode);
        }
    }
}
