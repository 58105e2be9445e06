/*
 * Replaces a schedule's segment rows and then records the schedule, with its segments, as a
 * synchronizable entity, all inside the caller's transaction. InsertOrUpdateScheduleAsync deletes
 * every existing segment row for the schedule ID and writes the supplied segments back in one
 * multi-row INSERT. It then stamps each segment with that ID and passes the schedule and segments
 * to the distributed data operation manager, as an insert or an update depending on isNew. The
 * table name and column list are supplied to the base class.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Schedules;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Framework;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data.Schedules
{
	public class ScheduleCommands : CommandsBase<ScheduleModel>, IScheduleCommands
	{
		private const string SQL_CLEAN_SEGMENTS = "DELETE FROM [ScheduleSegment] WHERE [ScheduleID] = @ScheduleID";

		private string[] columns = new string[]
		   {
			   nameof(ScheduleModel.Description),
			   nameof(ScheduleModel.Increment),
			   nameof(ScheduleModel.SyncGuid)
		   };

		public ScheduleCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager) : base(jobs, partialUpdateManager)
		{
		}

		protected override string TableName => "Schedule";
		protected override string[] Columns => columns;

		public async Task InsertOrUpdateScheduleAsync(IMeldadexTransactionContext context, IEnumerable<ScheduleSegmentModel> segments, ScheduleModel schedule, bool isNew)
		{
			int id = schedule.ID;
			
			var uuids = (await context.Connection.QueryAsync<Guid>("SELECT [SyncGuid] FROM [ScheduleSegment] WHERE [ScheduleID] = @ScheduleID", new { ScheduleID = id }, context.Transaction)).ToList();
			// Deleting before inserting makes each call a full replacement: segments missing from
			// the new list are gone, and a null or empty list leaves the schedule with no
			// segments.
			await context.Connection.ExecuteAsync(SQL_CLEAN_SEGMENTS, new { ScheduleID = id }, context.Transaction);

			if (segments != null && segments.Any())
			{
				// All segments go into a single statement, one parenthesised group per segment,
				// each beginning with the schedule ID; three segments give three groups separated
				// by commas.
				string topLvlInsert = "INSERT INTO [ScheduleSegment] ([ScheduleID],[StartDay],[EndDay],[StartTime],[EndTime],[SyncGuid]) VALUES ";
				topLvlInsert += string.Join(",",
					segments.Select(o => string.Format("({0},{1},{2},'{3}','{4}','{5}')",
						id,
						o.StartDay,
						o.EndDay,
						SqlValueHelper.ToSQLString(o.StartTime),
						SqlValueHelper.ToSQLString(o.EndTime),
						o.SyncGuid
					)));
				await context.Connection.ExecuteAsync(topLvlInsert, null, context.Transaction);
			}

			// Null becomes an empty sequence so the ToArray calls below always have something to
			// enumerate.
			if (segments == null) segments = Enumerable.Empty<ScheduleSegmentModel>();
			foreach (var seg in segments) seg.ScheduleID = id;

			// Both branches pass Destination.None, -1 and the "Schedule" name along with the
			// segments; isNew alone decides between insert and update.
			if (isNew)
			{
				await DistributedDataOperationManager.InsertSynchronizableEntityAsyncV2<ScheduleModel>(
					context, schedule, Destination.None, null, -1, "Schedule", segments.ToArray());
			}
			else
			{
				await DistributedDataOperationManager.UpdateSynchronizableEntityAsyncV2<ScheduleModel>(
					context, schedule, Destination.None, null, -1, null, "Schedule", segments.ToArray());
			}
		}
	}
}
