/*
 * Reads item custom property rows from SQL Server through Dapper. Each query opens its own
 * connection from the injected connection string factory and disposes it when done. Listing,
 * lookup by ID and the duplicate-name check are separate round trips that share nothing but the
 * factory. The sync GUID lookup instead runs on the caller's connection and transaction.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.ItemCustomProperties
{
    public class ItemCustomPropertyQueries : IItemCustomPropertyQueries
    {
        /// <summary>
        /// The CASE turns Type codes 0 to 5 into a TypeName column; any other code gives NULL
        /// there, while the raw Type is still returned.
        /// </summary>
        private const string SqlSelectItemCustomProperties = @"SELECT A.ID, A.Name, Case A.Type 
                                                        When 0 Then 'Text'
                                                        When 1 Then 'Date'
                                                        When 2 Then 'Price'
                                                        When 3 Then 'Number' 
                                                        When 4 Then 'Boolean' 
                                                        When 5 Then 'List' End As 'TypeName', A.Type, A.ListValue, A.Inactive FROM ItemCustomProperty A";

        private const string SqlSelectItemCustomPropertyByID = "SELECT * FROM ItemCustomProperty WHERE ID=@ID";

        /// <summary>
        /// Leaving out the row's own ID lets an edited property keep its current name; an ID that
        /// matches no row counts every row with that name.
        /// </summary>
        private const string SqlSelectNumberItemCustomPropertyByName = "SELECT COUNT(*) FROM ItemCustomProperty WHERE Name = @Name AND ID <> @Id";

        private readonly IConnectionStringFactory _csf;

        public ItemCustomPropertyQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<ItemCustomPropertyModel>> IItemCustomPropertyQueries.GetItemCustomPropertiesAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ItemCustomPropertyModel>(SqlSelectItemCustomProperties);
            }
        }

        public async Task<bool> HasOtherItemCustomPropertyWithNameAsync(int id, string name)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // COUNT(*) always returns one row, so a name with no other match yields 0 and
                // false.
                int count = await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberItemCustomPropertyByName, new { Id = id, Name = name });
                return count > 0;
            }
        }

        /// <summary>
        /// An id of 0 returns Guid.Empty without a query; a missing row yields the default Guid.
        /// </summary>
        public Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id)
        {
            if (id == 0)
                return Task.FromResult(Guid.Empty);

            // A table name can't be a parameter, so every character outside letters, digits and
            // underscore is removed before formatting, e.g. "Item-Custom Property" becomes
            // "ItemCustomProperty".
            tableName = System.Text.RegularExpressions.Regex.Replace(tableName, @"[^A-Za-z_0-9]", "");
            return context.Connection.QueryFirstOrDefaultAsync<Guid>("SELECT SyncGUID from {0} WHERE ID = @ID".Args(tableName), new { ID = id }, transaction: context.Transaction);
        }

        async Task<ItemCustomPropertyModel> IItemCustomPropertyQueries.GetItemCustomPropertyByIDAsync(int id)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstAsync throws when no row has this ID, unlike the FirstOrDefault calls
                // above.
                return await sql.QueryFirstAsync<ItemCustomPropertyModel>(SqlSelectItemCustomPropertyByID, new { ID = id });
            }
        }

    }
}
