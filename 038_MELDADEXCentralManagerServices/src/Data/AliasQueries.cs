/*
 * Offers two read-only alias lookups, each of which opens and disposes its own SqlConnection. One
 * lists the aliases that belong to an item. The other checks whether a piece of alias text is
 * already in use.
 */
namespace MELDADEX.Central.Manager.Services.Data
{
    using System.Threading.Tasks;
    using Dapper;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    using MELDADEX.Central.Manager.Interfaces.Data;

    using MELDADEX.Central.Models.Item;
	
    public sealed class AliasQueries : IAliasQueries
    {
        private const string SqlSelectAliasesByItemId = "SELECT ID,ItemID,Alias,SyncGuid "
                                                          +" FROM Alias WHERE ItemID=@ItemID";
        private const string SqlCountOtherAliasOrItemLookupCode = @"SELECT 
 (SELECT COUNT(*) FROM Alias WHERE Alias = @Alias AND ID <> @AliasId)
 +
 (SELECT COUNT(*) FROM Item WHERE ItemLookupCode = @Alias)
 as num";
        
        private readonly IConnectionStringFactory _csf;

        public AliasQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<AliasModel>> IAliasQueries.GetAliasesByItemIdAsync(int itemId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return await sql.QueryAsync<AliasModel>(
                    SqlSelectAliasesByItemId,
                    new
                    {
                        ItemID = itemId
                    });
            }
        }

        async Task<bool> IAliasQueries.HasOtherAliasOrItemLookupCodeAsync(int aliasId, string alias)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // Returns true for any total above zero, so a match in either the Alias or the
                // Item table counts as the text being taken.
                return await sql.QueryFirstOrDefaultAsync<int>(SqlCountOtherAliasOrItemLookupCode, new { AliasId = aliasId, Alias = alias }) > 0;
            }
        }
    }
}
