using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Communication.Core.Generators;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Enums;
using MELDADEX.Communication.Core.Models.Field;
using MELDADEX.Communication.Core.Models.Jobs;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace MELDADEX.Central.Communication.Central.Controllers
{
    /// <summary>
    /// The central customer look-ups the tills ask for (the central POS extension, 064), at
    /// api/LookupCustomer/...: customers found by a text in their columns (all of them, or the ones
    /// named, or only those with an AR account), packed as DataStringHelper packs them; the AR account
    /// of a customer; the last account number a store's numbering gave; whether an account number is
    /// taken; a customer whole, as the job the till writes into its database. A POST body is the JSON
    /// string the till sends.
    /// </summary>
    public class LookupCustomerController
    {
        /// <summary>
        /// The till shows its message "Unable to get customer information online" for this answer.
        /// </summary>
        public const string LookupFailed = "Resource-REST_CUSTOMER_ONLINE_LOOKUP_MESSAGE";

        private const int MaxCustomers = 100;

        private static readonly string[] Columns = { "AccountNumber", "FirstName", "LastName", "Company", "Address", "Address2", "City", "State", "Zip", "PhoneNumber", "EmailAddress" };

        private readonly string connectionString;

        public LookupCustomerController(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Map(WebApplication app)
        {
            app.MapGet("api/LookupCustomer/FindByCriteria/{criteria}", (string criteria) => Find(criteria, Columns, false));
            app.MapPost("api/LookupCustomer/FindByAttribute", async (HttpRequest request) =>
            {
                var model = JsonConvert.DeserializeObject<FindRequest>(DataStringHelper.Decompress(await ReadBody(request)));
                var columns = Columns.Where(c => model.CustomerAttribute.Contains(c, StringComparer.OrdinalIgnoreCase)).ToArray();
                return Find(model.SearchCriteria, columns.Length == 0 ? Columns : columns, model.CustomerAttribute.Contains("ARAccountOnly"));
            });
            app.MapGet("api/LookupCustomer/GetFullCustomerBySyncGuid/{syncGuid}", (Guid syncGuid) => FullCustomer(syncGuid));
            app.MapGet("api/LookupCustomer/ResolveCustomerAccRecord/{syncGuid}", (Guid syncGuid) =>
            {
                var accountId = Scalar("SELECT TOP 1 l.[AccountID] FROM [AR_AccountLink] l JOIN [Customer] c ON l.[LinkID] = c.[AutoID] WHERE l.[LinkType] = 0 AND c.[SyncGuid] = @Value", syncGuid);
                return accountId == null ? "{}" : Convert.ToInt32(accountId).ToString();
            });
            app.MapPost("api/LookupCustomer/GetNextAccountNumber", async (HttpRequest request) => LastAccountNumber(int.Parse(await ReadBody(request))).ToString());
            app.MapPost("api/LookupCustomer/AccountNumberExist", async (HttpRequest request) =>
                Convert.ToString(Scalar("SELECT TOP 1 [SyncGuid] FROM [Customer] WHERE [AccountNumber] = @Value", await ReadBody(request))));
        }

        /// <summary>
        /// The customers (at most 100) one of whose columns holds the text; a packed list, or
        /// the look-up failure when the database cannot answer.
        /// </summary>
        private string Find(string criteria, string[] columns, bool arAccountOnly)
        {
            var sql = $"SELECT TOP {MaxCustomers} [AutoID] AS [ID], [SyncGuid], {string.Join(", ", Columns.Select(c => "[" + c + "]"))} FROM [Customer] c WHERE ({string.Join(" OR ", columns.Select(c => "[" + c + "] LIKE @Value"))})"
                + (arAccountOnly ? " AND EXISTS (SELECT 1 FROM [AR_AccountLink] l WHERE l.[LinkID] = c.[AutoID] AND l.[LinkType] = 0)" : string.Empty)
                + " ORDER BY [AccountNumber]";
            try
            {
                var customers = new List<Dictionary<string, object>>();
                using (var connection = new SqlConnection(connectionString))
                using (var command = new SqlCommand(sql, connection))
                {
                    command.Parameters.AddWithValue("@Value", "%" + criteria + "%");
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            customers.Add(Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName, i => reader.IsDBNull(i) ? null : reader.GetValue(i)));
                    }
                }
                return DataStringHelper.Compress(JsonConvert.SerializeObject(customers));
            }
            catch (SqlException)
            {
                return LookupFailed;
            }
        }

        /// <summary>
        /// The customer as a job of the Customer table (each column but central's own key, the
        /// SyncGuid its sync key), packed; the look-up failure when central has no such customer or
        /// cannot answer.
        /// </summary>
        private string FullCustomer(Guid syncGuid)
        {
            var job = new Job { Table = "Customer", SyncGuid = syncGuid, Operation = JobOperation.InsertOrUpdate };
            try
            {
                using (var connection = new SqlConnection(connectionString))
                using (var command = new SqlCommand("SELECT * FROM [Customer] WHERE [SyncGuid] = @Value", connection))
                {
                    command.Parameters.AddWithValue("@Value", syncGuid);
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                            return LookupFailed;
                        foreach (var i in Enumerable.Range(0, reader.FieldCount).Where(i => reader.GetName(i) != "AutoID"))
                            job.Fields.Add(new Field { Name = reader.GetName(i), Type = Field.ParseType(reader.GetDataTypeName(i)), Value = reader.IsDBNull(i) ? null : SqlBOGenerator.ToText(reader.GetValue(i)), IsSyncKey = reader.GetName(i) == JobTemplate.SyncKeyField });
                    }
                }
            }
            catch (SqlException)
            {
                return LookupFailed;
            }
            var businessObject = new BusinessObject { SyncGuid = syncGuid, Name = "Customer", JobOperation = JobOperation.InsertOrUpdate };
            businessObject.Jobs.Add(job);
            return DataStringHelper.Compress(JsonConvert.SerializeObject(businessObject));
        }

        /// <summary>
        /// The highest sequence of the store's account numbers (its number in five digits, then
        /// seven); 0 when it has none.
        /// </summary>
        private int LastAccountNumber(int storeId)
        {
            var prefix = storeId.ToString("D5");
            var last = 0;
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("SELECT [AccountNumber] FROM [Customer] WHERE [AccountNumber] LIKE @Prefix", connection))
            {
                command.Parameters.AddWithValue("@Prefix", prefix + "%");
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var number = reader.GetString(0);
                        if (number.Length == 12 && int.TryParse(number.Substring(5), out var sequence))
                            last = Math.Max(last, sequence);
                    }
                }
            }
            return last;
        }

        private object Scalar(string sql, object value)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@Value", value);
                connection.Open();
                var result = command.ExecuteScalar();
                return result is DBNull ? null : result;
            }
        }

        /// <summary>
        /// The text of the JSON string the till posts.
        /// </summary>
        public static async Task<string> ReadBody(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body))
                return JsonConvert.DeserializeObject<string>(await reader.ReadToEndAsync());
        }

        private class FindRequest
        {
            public string SearchCriteria { get; set; }

            public List<string> CustomerAttribute { get; set; } = new List<string>();
        }
    }
}
