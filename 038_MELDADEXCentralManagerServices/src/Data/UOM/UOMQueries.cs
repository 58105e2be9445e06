/*
 * Gives read-only access to the POA_UOM table. Each method opens its own SqlConnection from the
 * factory's connection string, runs one Dapper query with no transaction, and disposes the
 * connection when the using block ends. Nothing is cached between calls.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Framework.SQL;
using System;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data.UOM;
using MELDADEX.Central.Manager.Interfaces.Data;

namespace MELDADEX.Central.Manager.Services.Data.UOM
{
    public class UOMQueries :  IUOMQueries
    {
        private readonly IConnectionStringFactory _csf;
        public UOMQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        private const string sqlSelectUnitOfMeasures = "SELECT * FROM POA_UOM";

        private const string sqlSelectUnitOfMeasuresByID = "SELECT * FROM POA_UOM WHERE ID = @ID";

        /// <summary>
        /// Count all UOM except the UOM with the ID param value with this Code param value
        /// </summary>
        private const string SqlSelectUnitOfMeasuresByCode = "SELECT "
                  + "COUNT(*) "
                  + "FROM POA_UOM WHERE (ID <> @ID) AND (Code = @Code)";

        async Task<IEnumerable<POA_UOMModel>> IUOMQueries.GetUnitOfMeasures()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // The query is awaited inside the using block, so the connection is still open
                // while results are read.
                return await sql.QueryAsync<POA_UOMModel>(sqlSelectUnitOfMeasures);
            }
        }
        async Task<POA_UOMModel> IUOMQueries.GetUOMByIDAsync(int ID)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // Dapper's QueryFirstAsync throws InvalidOperationException when no row has this
                // ID; it does not return null.
                return await sql.QueryFirstAsync<POA_UOMModel>(sqlSelectUnitOfMeasuresByID, new { ID = ID} );
            }
        }

        async Task<bool> IUOMQueries.HasOtherUOMWithCodeAsync(int UOMId, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // COUNT(*) always returns exactly one row, so QueryFirstAsync cannot fail here.
                // The result is true when some other unit, with a different ID, already uses the
                // code. Passing the ID of the unit being edited keeps it from matching itself.
                return await sql.QueryFirstAsync<int>(SqlSelectUnitOfMeasuresByCode, new { ID = UOMId, Code = code }) > 0;
            }
        }
    }
}
