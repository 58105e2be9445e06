/*
 * Adds to the generic schedule commands one transactional call that saves a schedule together with
 * its segments, with isNew telling insert from update.
 */
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Schedules
{
  public interface IScheduleCommands : ICommands<ScheduleModel>
  {
    Task InsertOrUpdateScheduleAsync(IMeldadexTransactionContext context, IEnumerable<ScheduleSegmentModel> segments,
      ScheduleModel schedule, bool isNew);
  }
}
