/*
 * Creates, partially updates and deletes ItemMessage rows on the caller's transaction. Inserts and
 * updates are reported to the distributed data operation manager so the changes can be
 * synchronized. An update first reads the stored row and compares it with the incoming model
 * through the partial update manager. It writes only the changed columns, then passes the same
 * changed-field list to the sync step. Deletes only remove the row and make no sync call.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.ItemMessages;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models.Item;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.ItemMessages
{
	public sealed class ItemMessageCommands : IItemMessageCommands
	{
		#region Construction

		public ItemMessageCommands(IDistributedDataOperationManager jobs,
			IPartialUpdateManager partialUpate)
		{
			_jobs = jobs;
			_partialUpdate = partialUpate;
		}

		#endregion

		#region IItemMessage_Create Members

		async Task<ItemMessageModel> IItemMessageCommands.InsertItemMessageAsync(IMeldadexTransactionContext context, ItemMessageModel department)
		{
			// The INSERT batch ends with SELECT CAST(SCOPE_IDENTITY() AS INT), so the one returned
			// value is the new row's ID. FirstOrDefault yields 0 if nothing comes back.
			var ids = await context.Connection.QueryAsync<int>(SqlInsertItemMessage, department, context.Transaction);

			department.ID = ids.FirstOrDefault();

			// This runs after the ID is assigned, so the entity is registered with its database
			// key, inside the same transaction.
			await _jobs.InsertSynchronizableEntityAsyncV2(context, department);

			return department;
		}



		async Task IItemMessageCommands.UpdateItemMessageAsync(IMeldadexTransactionContext context, ItemMessageModel itemMessage)
		{
			var existingEd = await context.Connection.QueryFirstOrDefaultAsync<ItemMessageModel>(sqlSelectItemMessageById,
					new { ID = itemMessage.ID }, context.Transaction);

			// An ID with no stored row ends the call with no write and no sync notification.
			if (existingEd == null)
				return;

			var changedFields = _partialUpdate.GetGettersOfTheChangedFields(existingEd, itemMessage);

			if (changedFields.Count > 0)
			{
				// {UPDATED_FIELDS} becomes the SET list built from the changed getters. For
				// example, if only Title differs, only that column is written, while the full
				// model still supplies @ID and the other parameters.
				await context.Connection.ExecuteAsync(sqlUpdateItemMessage.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql()),
					itemMessage, context.Transaction);
			}

			// This runs even when nothing changed, passing the empty list through
			// gettersOfChanged.
			await _jobs.UpdateSynchronizableEntityAsyncV2(context, itemMessage, gettersOfChanged: changedFields);
		}

		Task IItemMessageCommands.DeleteItemMessageAsync(IMeldadexTransactionContext context, int departmentId)
		{
			return context.Connection.ExecuteAsync(SqlDeleteItemMessage, new { ID = departmentId }, context.Transaction);
		}

		#endregion



		#region Private Fields

		private readonly IPartialUpdateManager _partialUpdate;
		private readonly IDistributedDataOperationManager _jobs;

		#endregion

		#region DB commands

		private const string sqlSelectItemMessageById = "Select * from ItemMessage where ID=@ID";
		/// <summary>
		/// This is a template only, and the placeholder must be replaced before the statement is
		/// executed.
		/// </summary>
		private const string sqlUpdateItemMessage = "UPDATE ItemMessage SET {UPDATED_FIELDS} WHERE ID = @ID";


		private const string SqlInsertItemMessage =

			@"
            INSERT INTO [dbo].[ItemMessage]
                ([Title], [AgeLimit], [Message], [SyncGuid])
            VALUES (@Title, @AgeLimit, @Message, @SyncGuid);
            SELECT CAST(SCOPE_IDENTITY() AS INT)";

		private const string SqlDeleteItemMessage = @"DELETE FROM [ItemMessage] WHERE (ID = @ID)";
		#endregion
	}
}
