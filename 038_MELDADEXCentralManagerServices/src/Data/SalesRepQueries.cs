/*
 * Reads sales reps and their extension rows with Dapper. Each method opens its own SqlConnection
 * from the factory's connection string, runs one query without a transaction and disposes the
 * connection. The SalesRep queries share one subquery that takes the Inactive value from the
 * XmlData of SalesRepExt rather than from SalesRep. Single-row lookups return null when nothing
 * matches.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ExtendedProperties;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class SalesRepQueries : ISalesRepQueries
    {
        private readonly IConnectionStringFactory _csf;

        public SalesRepQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// Shreds each SalesRepExt XmlData into its /ExtendedProperties/Property nodes and keeps
        /// those whose Name attribute is 'Inactive', reading the node text as bit. The LEFT JOIN on
        /// AutoID = SalesRepId keeps reps with no such node, and ISNULL turns their missing value
        /// into 0. For example, a node named Inactive with text 1 gives Inactive = 1, and a rep
        /// with no extension row gives 0. There is no ORDER BY, so row order is not fixed.
        /// </summary>
        private const string SqlSelectSalesRep = @"SELECT A.*
                                            From (SELECT [SalesRep].*, ISNULL([SalesRepExtQuery].PropertyValue, 0) as Inactive
                                            FROM SalesRep LEFT JOIN (	
                                            SELECT [SalesRepExt].ID
                                            , [SalesRepExt].SalesRepId
                                            , T2.N.value('./@Name', 'nvarchar(max)')  as PropertyName
                                            , T2.N.value('data(.)', 'bit')  as PropertyValue
                                            FROM SalesRepExt CROSS APPLY XmlData.nodes('/ExtendedProperties/Property') AS T2(N)
                                            Where T2.N.value('./@Name', 'nvarchar(max)') = 'Inactive'
                                            ) as SalesRepExtQuery ON [SalesRep].AutoID = [SalesRepExtQuery].SalesRepId
                                            ) A";

        /// <summary>
        /// Filters on AutoID, not ID, so callers must pass the AutoID value.
        /// </summary>
        private const string SqlSelectSalesRepById = @"SELECT A.*
                                            From (SELECT [SalesRep].*, ISNULL([SalesRepExtQuery].PropertyValue, 0) as Inactive
                                            FROM SalesRep LEFT JOIN (	
                                            SELECT [SalesRepExt].ID
                                            , [SalesRepExt].SalesRepId
                                            , T2.N.value('./@Name', 'nvarchar(max)')  as PropertyName
                                            , T2.N.value('data(.)', 'bit')  as PropertyValue
                                            FROM SalesRepExt CROSS APPLY XmlData.nodes('/ExtendedProperties/Property') AS T2(N)
                                            Where T2.N.value('./@Name', 'nvarchar(max)') = 'Inactive'
                                            ) as SalesRepExtQuery ON [SalesRep].AutoID = [SalesRepExtQuery].SalesRepId
                                            ) A WHERE A.AutoID = @ID 
                                                ORDER BY A.Number	";

        /// <summary>
        /// There is no ORDER BY, so if several reps share a Number, the first row returned is used.
        /// </summary>
        private const string SqlSelectByNumber = @"SELECT A.*
                                            From (SELECT [SalesRep].*, ISNULL([SalesRepExtQuery].PropertyValue, 0) as Inactive
                                            FROM SalesRep LEFT JOIN (	
                                            SELECT [SalesRepExt].ID
                                            , [SalesRepExt].SalesRepId
                                            , T2.N.value('./@Name', 'nvarchar(max)')  as PropertyName
                                            , T2.N.value('data(.)', 'bit')  as PropertyValue
                                            FROM SalesRepExt CROSS APPLY XmlData.nodes('/ExtendedProperties/Property') AS T2(N)
                                            Where T2.N.value('./@Name', 'nvarchar(max)') = 'Inactive'
                                            ) as SalesRepExtQuery ON [SalesRep].AutoID = [SalesRepExtQuery].SalesRepId
                                            ) A WHERE A.Number = @Number";

        async Task<SalesRepModel> ISalesRepQueries.GetSalesRepByIdAsync(int chargeId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<SalesRepModel>(SqlSelectSalesRepById, new { ID = chargeId });
            }
        }

        async Task<IEnumerable<SalesRepModel>> ISalesRepQueries.GetSalesRepsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The result is buffered by Dapper's default, so it is fully read before the
                // connection is disposed.
                return await sql.QueryAsync<SalesRepModel>(SqlSelectSalesRep, null);
            }
        }

        async Task<SalesRepModel> ISalesRepQueries.GetByNumberAsync(string number)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<SalesRepModel>(SqlSelectByNumber, new { Number = number });
            }
        }

        /// <summary>
        /// Matches on SalesRepId, which the command methods set to the sales rep's ID.
        /// </summary>
        private const string SqlSelectSalesRepExtBySalesRepId = @"SELECT * FROM [SalesRepExt] WHERE [SalesRepId] = @SalesRepId";
        async Task<SalesRepModelExt> ISalesRepQueries.GetSalesRepExtAsync(int salesRepID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // If several extension rows share this SalesRepId, only the first is returned;
                // null when none exist.
                return await sql.QueryFirstOrDefaultAsync<SalesRepModelExt>(SqlSelectSalesRepExtBySalesRepId, new { SalesRepId = salesRepID });
            }
        }


    }
}
