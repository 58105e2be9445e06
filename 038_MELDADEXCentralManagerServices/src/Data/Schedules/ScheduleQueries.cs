/*
 * Provides read-only schedule lookups through the QueriesBase helpers, with parameterized SQL. One
 * lookup returns the segment rows of a schedule by its ID, and the other returns the first
 * schedule whose Description matches a LIKE pattern.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Schedules;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data.Schedules
{
	public class ScheduleQueries : QueriesBase<ScheduleModel>, IScheduleQueries
	{
		private const string SQL_GET_SEGMENTS_BY_ID = "SELECT * FROM [ScheduleSegment] WHERE [ScheduleID] = @ScheduleID";

		private const string SQL_CHECK_DESCRIPTION_EXIST = "SELECT * FROM [Schedule] WHERE [Description] LIKE @Description";

		public ScheduleQueries(IConnectionStringFactory csf) : base(csf) { }

		protected override string TableName => "Schedule";

		Task<IEnumerable<ScheduleSegmentModel>> IScheduleQueries.GetSegmentsByScheduleIDAsync(int id)
		{
			return QueryAsync<ScheduleSegmentModel>(SQL_GET_SEGMENTS_BY_ID, new { ScheduleID = id });
		}

		/// <summary>
		/// Because LIKE is used, % and _ in description act as wildcards; with no matching row the
		/// default value is returned.
		/// </summary>
		Task<ScheduleModel> IScheduleQueries.GetScheduleByDescription(object context, string description)
		{
			return QueryFirstOrDefaultAsync(SQL_CHECK_DESCRIPTION_EXIST, new { Description = description });
		}
	}
}
