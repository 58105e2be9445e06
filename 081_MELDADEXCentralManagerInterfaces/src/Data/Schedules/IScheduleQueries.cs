/*
 * Generic schedule queries plus segment lookup by schedule id and schedule lookup by description.
 * The description lookup types its context as object, not IMeldadexTransactionContext.
 */
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Schedules
{
    public interface IScheduleQueries : IQueries<ScheduleModel>
    {
        Task<IEnumerable<ScheduleSegmentModel>> GetSegmentsByScheduleIDAsync(int id);

        Task<ScheduleModel> GetScheduleByDescription(object context, string description);
    }
}
