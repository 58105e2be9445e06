/*
 * Reads tare configuration rows. Each method opens and disposes its own connection from the
 * connection string factory, so none of them takes part in a caller's transaction. It supports
 * listing all rows ordered by ID, fetching one row by ID, and checking whether a label is already
 * used by another row.
 */
namespace MELDADEX.Central.Manager.Services.Data.Tares
{
    using Interfaces.Data;
    using Dapper;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Threading.Tasks;
    using Interfaces.Data.Tares;
    using Models;

    /// <summary>
    /// Provide tare query methods.
    /// </summary>
    public sealed class TaresQueries : ITaresQueries
    {
        private const string SqlSelectTares = @"SELECT * FROM MELDADEX_WAM_TareConfig ORDER BY ID";

        private const string SqlSelectTaresById = @"SELECT * FROM MELDADEX_WAM_TareConfig WHERE ID = @ID";

        private const string SqlSelectNumberTaresByLabel =
            @"SELECT COUNT(*) FROM MELDADEX_WAM_TareConfig WHERE Label = @Label AND ID <> @TaresId";
        private readonly IConnectionStringFactory _csf;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="csf"></param>
        public TaresQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<WaM_TareConfigModel>> ITaresQueries.GetTaresAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                return await sql.QueryAsync<WaM_TareConfigModel>(SqlSelectTares);
                
            }
        }
        async Task<WaM_TareConfigModel> ITaresQueries.GetTaresByIdAsync(int iD)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // Returns null when no row has this ID.
                return await sql.QueryFirstOrDefaultAsync<WaM_TareConfigModel>(
                    SqlSelectTaresById,
                    new { ID = iD });
            }
        }

        async Task<bool> ITaresQueries.HasOtherTaresWithLabelAsync(int taresId, string lbl)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                // Example: if "Box" is the label of IDs 3 and 7, then taresId 3 counts 1 and
                // returns true. If only ID 3 has it, the count is 0 and the result is false.
                var result = await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberTaresByLabel, new { TaresId = taresId,  Label = lbl});

                return result > 0;
            }
        }
    }

}
