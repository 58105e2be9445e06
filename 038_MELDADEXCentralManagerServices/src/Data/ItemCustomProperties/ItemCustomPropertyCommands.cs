/*
 * Inserts and updates ItemCustomProperty rows inside the caller's transaction, registering each
 * changed model with the distributed data operation manager afterwards. An insert writes Name,
 * Type, ListValue, Inactive and SyncGuid and stores the generated identity back into the model's
 * ID. An update first loads the stored row by ID and stops if there is none. It then writes Name,
 * ListValue and Inactive, so Type never changes after an insert.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services.Data.ItemCustomProperties
{
	public class ItemCustomPropertyCommands: IItemCustomPropertyCommands
	{
		/// <summary>
		/// Reads within the same transaction, so the lookup sees changes the caller has already
		/// made in it.
		/// </summary>
		private const string SqlSelectItemCustomPropertyById = @"SELECT * FROM ItemCustomProperty WHERE ID=@ID";

		/// <summary>
		/// SCOPE_IDENTITY returns the identity of this INSERT only, which Dapper converts to int
		/// for the caller.
		/// </summary>
		private const string SqlInsertItemCustomProperty = @"
            INSERT INTO ItemCustomProperty (Name, Type, ListValue, Inactive, SyncGuid) VALUES (@Name, @Type, @ListValue, @Inactive, @SyncGuid)
            SELECT SCOPE_IDENTITY()";

		private const string SqlUpdateItemCustomProperty =
			"UPDATE ItemCustomProperty SET Name = @Name, ListValue = @ListValue, Inactive = @Inactive WHERE ID = @ID";

		private readonly IPartialUpdateManager _partialUpdate;
		private readonly IDistributedDataOperationManager _jobs;
		private readonly IMiscellaneousQueries _miscQueries;

		public ItemCustomPropertyCommands(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries, IPartialUpdateManager partialUpate)
		{
			_jobs = jobs;
			_miscQueries = miscQueries;
			_partialUpdate = partialUpate;
		}

		public async Task<ItemCustomPropertyModel> InsertItemCustomPropertyAsync(IMeldadexTransactionContext context,
																				ItemCustomPropertyModel itemCustomProperty)
		{
			IEnumerable<int> ids =
				await context.Connection.QueryAsync<int>(SqlInsertItemCustomProperty, itemCustomProperty, context.Transaction);
			// If no identity row comes back, FirstOrDefault leaves ID as 0.
			itemCustomProperty.ID = ids.FirstOrDefault();

			await _jobs.InsertSynchronizableEntityAsyncV2(context, itemCustomProperty, Destination.None);
			return itemCustomProperty;
		}

		public async Task UpdateItemCustomPropertyAsync(IMeldadexTransactionContext context,
														ItemCustomPropertyModel itemCustomProperty)
		{
			// Only the ID is bound, through an anonymous object, so the lookup ignores every other
			// field of the incoming model.
			var previous = await context.Connection.QueryFirstOrDefaultAsync<ItemCustomPropertyModel>(SqlSelectItemCustomPropertyById,
																										new { itemCustomProperty.ID },
																										context.Transaction);
			// A missing row ends the method quietly: no UPDATE runs and nothing is registered for
			// synchronisation.
			if (previous == null) return;
			_partialUpdate.GetGettersOfTheChangedFields(previous, itemCustomProperty);
			// Type is absent from the SET list, so a changed Type on the incoming model is not
			// saved.
			await context.Connection.ExecuteAsync(SqlUpdateItemCustomProperty, itemCustomProperty, context.Transaction);
			await _jobs.UpdateSynchronizableEntityAsyncV2(context, itemCustomProperty, Destination.None,
														null, -1,
														null, "ItemCustomProperty");
		}
	}
}
