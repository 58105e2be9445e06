/*
 * Reads quantity discounts from SQL Server through Dapper, either every discount of the given
 * types or a single one by ID, with each call on its own connection.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
  public sealed class QuantityDiscountQueries : IQuantityDiscountQueries
  {
    #region Constants
    private const string SQL_GET_QDISC_BY_TYPE = "SELECT * FROM QuantityDiscount WHERE Type IN ({0}) ORDER BY ID";
    private const string SQL_GET_QDISC_BY_ID = "SELECT TOP (1) * FROM QuantityDiscount WHERE ID=@ID";

    #endregion
    readonly IConnectionStringFactory _csf;

    public QuantityDiscountQueries(IConnectionStringFactory csf)
    {
      _csf = csf;
    }

    async Task<IEnumerable<QuantityDiscountModel>> IQuantityDiscountQueries.GetQuantityDiscountsByTypeAsync(params QuantityDiscountType[] types)
    {
      if (types == null || types.Length == 0)
      {
        throw new ArgumentException("Please provide 1 or more Quantity Discount Type");
      }
      var parameters = new DynamicParameters();
      var sbWhereInQuery = new StringBuilder();
      for (int i = 0; i < types.Length; i++)
      {
        if (i > 0)
        {
          sbWhereInQuery.Append(",");
        }
        var at = "@i" + i;
        sbWhereInQuery.Append(at);
        parameters.Add(at, (int)types[i], DbType.Int32);
      }

      // Only the generated parameter names go into the SQL text; the type values travel as
      // parameters.
      var qulQuery = SQL_GET_QDISC_BY_TYPE.Args(sbWhereInQuery.ToString());

      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        return await sql.QueryAsync<QuantityDiscountModel>(qulQuery, parameters, commandType: CommandType.Text);
      }
    }

    async Task<QuantityDiscountModel> IQuantityDiscountQueries.GetQuantityDiscountByIdAsync(int quantityDiscountId)
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // Returns null when no row has this ID.
        return await sql.QueryFirstOrDefaultAsync<QuantityDiscountModel>(SQL_GET_QDISC_BY_ID, new { ID = quantityDiscountId }, commandType: CommandType.Text);
      }
    }
  }
}
