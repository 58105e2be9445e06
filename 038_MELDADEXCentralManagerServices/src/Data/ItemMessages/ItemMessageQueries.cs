/*
 * Reads ItemMessage rows for lookup, listing and title validation. Each method opens its own
 * SqlConnection from the connection string factory, outside any caller transaction, and disposes
 * it once the query completes.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ItemMessages;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Services.Data.ItemMessages
{
	public sealed class ItemMessageQueries : IItemMessageQueries
	{
		public ItemMessageQueries(IConnectionStringFactory csf)
		{
			_csf = csf;
		}


		#region IItemMessageQueries Members

		async Task<ItemMessageModel> IItemMessageQueries.GetItemMessageByIdAsync(int id)
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();

				// Returns null when no row has the ID.
				return await sql.QueryFirstOrDefaultAsync<ItemMessageModel>(SqlSelectItemMessageById, new { ID = id }, null);
			}
		}

		async Task<IEnumerable<ItemMessageModel>> IItemMessageQueries.GetItemMessagesAsync()
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();

				// Rows come back ordered by ID.
				return await sql.QueryAsync<ItemMessageModel>(SqlSelectItemMessages, null);
			}
		}

		async Task<bool> IItemMessageQueries.HasOtherItemMessageWithTitleAsync(int itemMessageId, string title)
		{
			using (var sql = new SqlConnection(_csf.GetConnectionString()))
			{
				await sql.OpenAsync();

				// COUNT(*) always yields one row, so the result is true only when another row
				// shares the title. Example: with title "Sale" stored on ID 5, itemMessageId 5
				// gives false and 7 gives true. Passing 0 for a new message checks every row whose
				// ID is not 0.
				return await sql.QueryFirstOrDefaultAsync<int>(SqlSelectNumberItemMessageByTitle, new { Title = title, ItemMessageId = itemMessageId }) > 0;
			}
		}

		#endregion

		#region Private fields

		private readonly IConnectionStringFactory _csf;

		#endregion

		#region DB commands

		private const string SqlSelectItemMessages = "SELECT * FROM ItemMessage ORDER BY ID";

		private const string SqlSelectItemMessageById =
			"SELECT * FROM ItemMessage WHERE ID = @ID";

		private const string SqlSelectNumberItemMessageByTitle =
			"SELECT COUNT(*) FROM ItemMessage WHERE Title = @Title AND ID <> @ItemMessageId";
		#endregion
	}
}
