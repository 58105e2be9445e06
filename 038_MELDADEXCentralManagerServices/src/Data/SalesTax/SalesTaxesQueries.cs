/*
 * Reads sales tax rows through Dapper, opening a fresh connection for each call. It fetches all
 * rows, one row by ID, or a count of other rows sharing a code or description.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.SalesTax
{
    public class SalesTaxesQueries : ISalesTaxesQueries
    {
        private readonly IConnectionStringFactory _csf;

        const string sqlSelectSalesTaxes = "SELECT * FROM Tax";
        const string sqlSelectSalesTaxesBySalesTaxIDAsysn = "SELECT * FROM Tax WHERE ID = @ID";
        const string SqlSelectSalesTaxByCodeAndDesc =
                "SELECT COUNT(*) FROM Tax WHERE (ID <> @ID) AND (Code = @Code) OR (ID <> @ID) AND (Description = @Description)";

        public SalesTaxesQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        async Task<IEnumerable<SalesTaxModel>> ISalesTaxesQueries.GetSalesTaxes()
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<SalesTaxModel>(sqlSelectSalesTaxes);
            }
        }

        async Task<SalesTaxModel> ISalesTaxesQueries.GetSalesTaxByIDAsync(int SalesTaxID)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // QueryFirstAsync throws when no row matches, unlike the FirstOrDefault form.
                return await sql.QueryFirstAsync<SalesTaxModel>(sqlSelectSalesTaxesBySalesTaxIDAsysn, new { ID = SalesTaxID });
            }
        }

        async Task<bool> ISalesTaxesQueries.HasOtherSalesTaxWithCodeAndDescAsync(int SalesTaxId, string code, string description)
        {
            using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // True when at least one other row clashes on code or description.
                return await sql.QueryFirstAsync<int>(SqlSelectSalesTaxByCodeAndDesc, new { ID = SalesTaxId, Code = code, Description = description }) > 0;
            }
        }

    }
}
