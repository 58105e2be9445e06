/*
 * Drives the accounts receivable extension's HTTP endpoints through the shared service fixture's
 * client, seeding rows with raw SQL through the fixture's Scalar and Execute. Get and Post add the
 * "api/extension/ar/" prefix and assert a 200 status before returning the body text, so a failing
 * call stops the test before any JSON is parsed. The main test seeds a payment term, an account
 * group and an RR_APPDATA row naming that group. It then opens an account for a customer and reads
 * it back by the customer's SyncGuid and by the account's ID. The other tests check that unknown
 * or missing ids answer "{}" and that the remoting exec endpoint accepts a binary-serialized query
 * but answers ExpectationFailed when given a Version as the record.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;
using MELDADEX.APP.DB;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CentralCommunication.Tests
{
    /// <summary>
    /// The accounts receivable extension (066), called as the AR add-in (030) calls it: a customer's
    /// account opened, read back by the customer's SyncGuid, its balances and its payment term.
    /// </summary>
    [Collection("central service")]
    public class ARTests
    {
        private readonly CentralServiceFixture service;

        public ARTests(CentralServiceFixture service)
        {
            this.service = service;
        }

        private async Task<string> Get(string action)
        {
            var response = await service.Client.GetAsync("api/extension/ar/" + action);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        private async Task<string> Post(string action, string body)
        {
            var response = await service.Client.PostAsync("api/extension/ar/" + action, new StringContent(body, Encoding.UTF8, "application/json"));
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        [Fact]
        public async Task An_account_opened_for_a_customer_is_read_back_with_its_balances_and_payment_term()
        {
            var number = "AR-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var customerGuid = Guid.NewGuid();
            // SCOPE_IDENTITY is cast to int in SQL so that Convert.ToInt32 gets the new term's ID,
            // which the group row and its grace period of 30 depend on.
            var term = Convert.ToInt32(service.Scalar("INSERT INTO AR_PaymentTerms (Description, DateDueType, GracePeriod) VALUES ('Net 30', 1, 30); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            var group = Convert.ToInt32(service.Scalar($"INSERT INTO AR_AccountGroup (Description, CreditLimit, PayTermsID) VALUES ('Retail', 500, {term}); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            // The fixed ID is deleted first so the insert still succeeds when the row is left over
            // from an earlier run; the text begins with the new group's ID.
            service.Execute($"DELETE FROM RR_APPDATA WHERE ID = 101100001; INSERT INTO RR_APPDATA (ID, [TEXT]) VALUES (101100001, '{group}:0:0:0:0:0')");
            service.Execute($"INSERT INTO Customer (SyncGuid) VALUES ('{customerGuid}')");
            var customer = $"{{ \"ID\": 7, \"StoreID\": 1, \"AccountNumber\": \"{number}\", \"FirstName\": \"Ann\", \"LastName\": \"Lee\", \"SyncGuid\": \"{customerGuid}\" }}";

            var account = JObject.Parse(await Post("savearaccount", customer));
            // Posting the same customer a second time answers the text "false" rather than a
            // second account.
            Assert.Equal("false", await Post("savearaccount", customer));

            Assert.Equal(number, (string)account["Number"]);
            Assert.Equal("Ann Lee", (string)account["Name"]);
            // The credit limit of 500 comes from the account group seeded above.
            Assert.Equal(500m, (decimal)account["CreditLimit"]);
            var id = (int)account["ID"];
            var ledgerEntry = Convert.ToInt32(service.Scalar($"INSERT INTO AR_LedgerEntry (AccountID, Reference) VALUES ({id}, 'INV-1'); SELECT CAST(SCOPE_IDENTITY() AS int)"));
            // There are two due amounts, 120 due yesterday and 30 due in a week, so the expected
            // Balance is 150 and the expected BalanceDue is only the overdue 120.
            service.Execute($"INSERT INTO AR_LedgerEntryDetail (LedgerEntryID, AccountID, DueDate, Amount) VALUES ({ledgerEntry}, {id}, DATEADD(day, -1, GETDATE()), 120), ({ledgerEntry}, {id}, DATEADD(day, 7, GETDATE()), 30)");

            var dto = JObject.Parse(await Get($"getaraccount?id={customerGuid}"));
            Assert.Equal(id, (int)dto["Link"]["AccountID"]);
            Assert.Equal(number, (string)dto["Link"]["ARAccount"]["Number"]);
            Assert.Equal(customerGuid, (Guid)dto["Customer"]["SyncGuid"]);
            Assert.Equal(150m, (decimal)dto["AccountModel"]["Balance"]);
            Assert.Equal(120m, (decimal)dto["AccountModel"]["BalanceDue"]);

            var updated = JObject.Parse(await Get($"retrieveandupdate?id={id}"));
            Assert.Equal(150m, (decimal)updated["Balance"]);
            // Reading the account through retrieveandupdate must also write LastActivity, so the
            // column may no longer be NULL.
            Assert.NotEqual(DBNull.Value, service.Scalar($"SELECT LastActivity FROM AR_Account WHERE ID = {id}"));

            // The payment term is looked up by the account's SyncGuid taken from the save answer,
            // not by the customer's.
            var paymentTerm = JObject.Parse(await Get($"getpaymenttermextend?id={account["SyncGuid"]}"));
            Assert.Equal(30, (int)paymentTerm["GracePeriod"]);

            // This detail of -50 has no due date; the ledger entry's Amount stays 150 while its
            // Balance becomes 150 - 50 = 100.
            service.Execute($"INSERT INTO AR_LedgerEntryDetail (LedgerEntryID, AccountID, DetailType, Amount) VALUES ({ledgerEntry}, {id}, 5, -50)");
            var entry = Assert.Single(JArray.Parse(await Get($"getledgerentrylist?id={id}")));
            Assert.Equal("INV-1", (string)entry["Reference"]);
            Assert.Equal(150m, (decimal)entry["Amount"]);
            Assert.Equal(100m, (decimal)entry["Balance"]);
        }

        [Fact]
        public async Task An_unknown_customer_or_account_gives_an_empty_answer()
        {
            Assert.Equal("{}", await Get($"getaraccount?id={Guid.NewGuid()}"));
            Assert.Equal("{}", await Get("getaccount?id=999999"));
        }

        [Fact]
        public async Task A_missing_id_gives_an_empty_answer()
        {
            Assert.Equal("{}", await Get("getaraccount"));
            Assert.Equal("{}", await Get("retrieveandupdate"));
            Assert.Equal("{}", await Get("getledgerentrylist"));
        }

        [Fact]
        public async Task The_remoting_exec_reads_a_query_and_refuses_a_record_of_a_type_no_request_carries()
        {
            // Query and record objects are sent as BinaryFormatter bytes inside the JSON body; a
            // null argument is sent as null.
            var bytes = new Func<object, byte[]>(o => { var m = new MemoryStream(); new BinaryFormatter().Serialize(m, o); return m.ToArray(); });
            var exec = new Func<object, object, Task<HttpResponseMessage>>((query, record) => service.Client.PostAsync("api/extension/rmhcar/exec",
                new StringContent(JsonConvert.SerializeObject(new { Type = "aoAccountGroup", Action = 0, Query = query == null ? null : bytes(query), Record = record == null ? null : bytes(record) }), Encoding.UTF8, "application/json")));
            // The query filters on Description equal to "Retail" and selects PayTermsID 1.
            var query = new rrTableQuery("AR_AccountGroup", "ID", "Description")
            {
                Select = new rrSelectQuery("A.*"),
                UserFilters = new[] { new rrFilterConditionSql("Description", rrFilterComparisionOperator.Equals, "Retail") },
                SelectFilter = new rrFilterSelectionsSql(new rrTableColumn("PayTermsID", rrTableColumnType.Option)) { Values = new[] { 1 } },
            };

            Assert.Equal(HttpStatusCode.OK, (await exec(query, null)).StatusCode);
            // A Version object is used as the record, a type that no request carries, so the call
            // must answer ExpectationFailed.
            Assert.Equal(HttpStatusCode.ExpectationFailed, (await exec(null, new Version(1, 0))).StatusCode);
        }
    }
}
