/*
 * Reads CustomCaption rows, opening a fresh connection from the connection string factory for each
 * call, outside any transaction. The full read returns every column ordered by Style. The three
 * subset reads select rows by exclusive Style bounds and return Style aliased as ID, plus Caption.
 * Rows with Style 0 or Style 34 and above appear only in the full read.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data.CustomFields
{
	public sealed class CustomFieldsQueries : ICustomFieldsQueries
	{
		private const string SqlSelectCustFiels = "SELECT * FROM CustomCaption ORDER BY Style";
		/// <summary>
		/// Exclusive bounds select Style 16, 17 and 18 only.
		/// </summary>
		private const string SqlSelectCustFielsItem = "SELECT Style as ID, Caption FROM CustomCaption WHERE Style > 15 and Style < 19 order by Style";

		private const string SqlSelectCustFielsSupplier =
			"SELECT Style as ID, Caption FROM CustomCaption WHERE Style > 18 and Style < 34 order by Style";

		private const string SqlSelectCustFielsCustomer =
			"SELECT Style as ID, Caption FROM CustomCaption WHERE Style > 0 and Style < 16 order by Style";


		private readonly IConnectionStringFactory _csf;

		public CustomFieldsQueries(IConnectionStringFactory csf)
		{
			_csf = csf;
		}

		async Task<IEnumerable<CustomCaptionModel>> ICustomFieldsQueries.GetCustomFieldsAsync()
		{
			// The connection is disposed once the query completes. Dapper buffers results by
			// default, so the returned sequence can still be enumerated afterwards.
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();
				return await sql.QueryAsync<CustomCaptionModel>(SqlSelectCustFiels);
			}
		}

		async Task<IEnumerable<CustomCaptionModel>> ICustomFieldsQueries.GetCustomFieldsForItemsAsync()
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();
				return await sql.QueryAsync<CustomCaptionModel>(SqlSelectCustFielsItem);
			}
		}

		async Task<IEnumerable<CustomCaptionModel>> ICustomFieldsQueries.GetCustomFieldsForSupplierAsync()
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();
				return await sql.QueryAsync<CustomCaptionModel>(SqlSelectCustFielsSupplier);
			}
		}

		async Task<IEnumerable<CustomCaptionModel>> ICustomFieldsQueries.GetCustomFieldsForCustomerAsync()
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();
				return await sql.QueryAsync<CustomCaptionModel>(SqlSelectCustFielsCustomer);
			}
		}
	}
}
