/*
 * Writes CustomCaption rows inside the caller's transaction, and after each write hands the
 * changed model or list to the distributed data operation manager with Destination.None. An insert
 * reads the new identity back into ID in the same batch. A list update sends the captions to a
 * session temp table with SqlBulkCopy, copies them onto CustomCaption by joining on Style, then
 * drops the temp table. All SQL runs on context.Connection with context.Transaction, so the temp
 * table and every write share one session and one transaction.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Communication.Core.Models;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data.CustomFields
{
	public sealed class CustomFieldsCommands: ICustomFieldsCommands
	{
		private IDistributedDataOperationManager _jobs;
		private readonly IPartialUpdateManager _partialUpdate;

		public CustomFieldsCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdate)
		{
			_jobs = jobs;
			_partialUpdate = partialUpdate;
		}

		private const string sqlSelectCustFieldsById = @"Select * from CustomCaption where Style=@Style";

		/// <summary>
		/// The INSERT and the identity read run as one batch. Style, Caption and SyncGuid are bound
		/// from the model's properties of the same name, and the query result is the new identity
		/// as an int.
		/// </summary>
		const string SqlInsertNumSeries = @"
                INSERT INTO [dbo].[CustomCaption]
                ([Style], [Caption], [SyncGuid])
            VALUES (@Style, @Caption,  @SyncGuid);
                SELECT CAST(SCOPE_IDENTITY() AS int)";

		async Task<CustomCaptionModel> ICustomFieldsCommands.InsertCustomFieldsAsync(IMeldadexTransactionContext context, CustomCaptionModel CustFields)
		{
			IEnumerable<int> ids =
				await context.Connection.QueryAsync<int>(SqlInsertNumSeries, CustFields, context.Transaction);
			// FirstOrDefault leaves ID at 0 if the batch returns no row.
			CustFields.ID = ids.FirstOrDefault();

			await _jobs.InsertSynchronizableEntityAsyncV2(context, CustFields, Destination.None);
			return CustFields;
		}

		/// <summary>
		/// Rows are matched by Style, not by ID. A Style with no row updates nothing and raises no
		/// error.
		/// </summary>
		private const string sqlUpdateCustField = @"UPDATE CustomCaption SET Caption = @Caption WHERE Style = @Style";
		async Task ICustomFieldsCommands.UpdateCustomFieldsAsync(IMeldadexTransactionContext context, CustomCaptionModel CustFields)
		{
			await context.Connection.ExecuteAsync(sqlUpdateCustField, CustFields, context.Transaction);
			await _jobs.UpdateSynchronizableEntityAsyncV2(
					context, CustFields, Destination.None);
		}

		async Task ICustomFieldsCommands.UpdateListCustomFieldsAsync(IMeldadexTransactionContext context, List<CustomCaptionModel> listCustFields)
		{
			string destinationTableName = "CustomCaption";
			// The # prefix makes a session-local temp table, visible only on this connection,
			// which is why every command below reuses context.Connection.
			string tempTableName = "#TempCustomCaption";

			var createTempTableCommand = new SqlCommand(
				$"CREATE TABLE {tempTableName} (Caption VARCHAR(MAX), Style VARCHAR(MAX))",
				context.Connection,
				context.Transaction);
			try
			{
				await createTempTableCommand.ExecuteNonQueryAsync();
			}
			finally
			{
				createTempTableCommand?.Dispose();
			}

			var dtCustomCaption = ConvertListToDataTable(listCustFields);
			// With no column mappings, SqlBulkCopy matches columns by position, so the DataTable's
			// Caption, Style order must follow the temp table's column order.
			using (var bulkCopy = new SqlBulkCopy(context.Connection, SqlBulkCopyOptions.Default, context.Transaction))
			{
				bulkCopy.DestinationTableName = tempTableName;
				await bulkCopy.WriteToServerAsync(dtCustomCaption);
			}

			// Copies each staged Caption onto the CustomCaption row with the same Style. Staged
			// Styles with no matching row are ignored.
			createTempTableCommand = new SqlCommand(
				$"UPDATE {destinationTableName} SET Caption = T.Caption FROM {destinationTableName} C INNER JOIN {tempTableName} T ON C.Style = T.Style",
				context.Connection,
				context.Transaction);
			try
			{
				await createTempTableCommand.ExecuteNonQueryAsync();
			}
			finally
			{
				createTempTableCommand?.Dispose();
			}

			createTempTableCommand = new SqlCommand(
				$"DROP TABLE {tempTableName}",
				context.Connection,
				context.Transaction);
			try
			{
				await createTempTableCommand.ExecuteNonQueryAsync();
			}
			finally
			{
				createTempTableCommand?.Dispose();
			}


			// Sync registration happens once for the whole list, after the SQL update has run.
			await _jobs.UpdateSynchronizableListEntityAsyncV2(context, listCustFields, Destination.None);
		}

		/// <summary>
		/// Builds the rows in the column order the temp table expects. An empty list gives an empty
		/// table, and the join then updates nothing.
		/// </summary>
		private DataTable ConvertListToDataTable(List<CustomCaptionModel> listCustFields)
		{
			DataTable dt = new DataTable();

			dt.Columns.Add("Caption", typeof(string));
			dt.Columns.Add("Style", typeof(int));

			foreach (CustomCaptionModel item in listCustFields)
			{
				dt.Rows.Add(item.Caption, item.Style);
			}

			return dt;
		}
	}
}
