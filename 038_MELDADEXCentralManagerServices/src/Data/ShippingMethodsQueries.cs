/*
 * Read-only queries over POA_ShipVia. Each method opens its own SqlConnection from the connection
 * string factory and disposes it when done, so results reflect committed data only. Typed results
 * come through Dapper. One method instead fills an ADO.NET DataSet with every column of the table.
 * Lookups return null when no row matches, and the duplicate-code check returns a bool.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ShippingMethodsQueries : IShippingMethodsQueries
    {
        #region SQL

        /// <summary>
        /// Selects every column, unlike the typed queries below, which name their five columns. It
        /// is used only to fill the DataSet.
        /// </summary>
        const string SqlGetAllOfShippingMethods = "SELECT * FROM POA_ShipVia ORDER BY Code";
        const string SqlSelectShippingMethods =
            "SELECT ID,Code,Name,Inactive,SyncGuid FROM POA_ShipVia ORDER BY Code";
        const string SqlSelectShippingMethodsById = "SELECT ID,Code,Name,Inactive,SyncGuid FROM POA_ShipVia WHERE ID = @ID ORDER BY Code";
        /// <summary>
        /// Counts other rows with the same code, leaving out the record with the given ID, so that
        /// editing a record does not flag it as its own duplicate.
        /// </summary>
        const string SqlSelectNumberShippingMethodsByCode = "SELECT COUNT(*) FROM POA_ShipVia WHERE Code = @Code AND ID <> @ShippingMethodId";
        /// <summary>
        /// Has no ORDER BY, so when several rows share a code, which one comes first is not fixed.
        /// </summary>
        const string SqlSelectShippingMethodsByCode = "SELECT * FROM POA_ShipVia WHERE Code = @CODE";

        #endregion SQL

        private readonly IConnectionStringFactory _csf;
        
        public ShippingMethodsQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<ShippingMethodsModel> IShippingMethodsQueries.GetShippingMethodsByIdAsync(int ShippingMethodId)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no row has the ID.
                return await sql.QueryFirstOrDefaultAsync<ShippingMethodsModel>(SqlSelectShippingMethodsById, new { ID = ShippingMethodId });
            }
        }

        async Task<IEnumerable<ShippingMethodsModel>> IShippingMethodsQueries.GetShippingMethodsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ShippingMethodsModel>(SqlSelectShippingMethods);
            }
        }

        async Task<bool> IShippingMethodsQueries.HasOtherShippingMethodsWithCodeAsync(int ShippingMethodId, string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                var count = await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberShippingMethodsByCode,
                    new {ShippingMethodId, code});

                // COUNT(*) always returns one row, so a result of 0 means the code is free.
                return count > 0;
            }
        }

        /// <summary>
        /// Only the OpenAsync call is awaited here, and the Fill call below runs synchronously on
        /// the thread that called the method.
        /// </summary>
        async Task<DataSet> IShippingMethodsQueries.GetDataSetShippingMethodsAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();

                var cm = new SqlCommand
                {
                    Connection = sql,
                    CommandText = SqlGetAllOfShippingMethods
                };

                var sda = new SqlDataAdapter(cm);
                var ds = new DataSet();

                // Fill runs on the connection that is already open and leaves it open, and the
                // using block closes it afterwards. The DataSet gets one table, which by default
                // is named "Table".
                sda.Fill(ds);

                return ds;
            }
        }

        async Task<ShippingMethodsModel> IShippingMethodsQueries.GetShippingMethodsByCode(string code)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no row matches, or the first matching row when several rows
                // share the code.
                return await sql.QueryFirstOrDefaultAsync<ShippingMethodsModel>(SqlSelectShippingMethodsByCode, new { CODE = code });
            }
        }
    }
}
