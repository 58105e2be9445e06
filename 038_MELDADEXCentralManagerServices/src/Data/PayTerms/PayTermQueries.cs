/*
 * Reads POA_PayTerm rows by code on top of QueriesBase, supplying the table name through
 * TableName. One lookup goes through the base class helper with LIKE. The other opens its own
 * connection and matches the code exactly.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.PayTerms
{
	public class PayTermQueries : QueriesBase<PayTermModel>, IPayTermQueries
	{
		public PayTermQueries(IConnectionStringFactory csf) :
			base(csf)
		{ }

		protected override string TableName
		{
			get { return "POA_PayTerm"; }
		}

		public async Task<PayTermModel> GetModelByCodeAsync(string code)
		{
			// LIKE treats % and _ in code as wildcards, so "N%" matches any code starting with N,
			// and the first matching row is returned.
			return await QueryFirstOrDefaultAsync($"SELECT * FROM [{TableName}] WHERE [Code] LIKE @Code", new { Code = code });
		}

		#region Queries
		public async Task<PayTermModel> GetPayTermByCode(string code)
		{
			using (var sql = new System.Data.SqlClient.SqlConnection(_connectionStringFactory.GetConnectionString()))
			{
				await sql.OpenAsync();

				// Exact equality on Code returns null when nothing matches.
				return (await sql.QueryFirstOrDefaultAsync<PayTermModel>(SQLSELECTPAYTERMBYCODE, new { CODE = code }, null));
			}

		}


		#endregion

		private const string SQLSELECTPAYTERMBYCODE = "SELECT * FROM POA_PayTerm WHERE Code = @CODE";
	}
}
