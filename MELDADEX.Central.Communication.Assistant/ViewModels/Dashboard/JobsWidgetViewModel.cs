/*
 * Turns the per-destination pending counts from the dashboard package into the list and the total
 * that the jobs widget binds to, each time the dashboard data changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.Central.Communication.Models;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard
{
    /// <summary>
    /// The jobs waiting in the service's vaults: in all, and for each destination that has any.
    /// </summary>
    public class JobsWidgetViewModel : DashboardWidgetViewModel
    {
        private int totalPending;
        private List<KeyValuePair<int, int>> pendingJobs;

        public int TotalPending { get => totalPending; set => SetProperty(ref totalPending, value); }

        public List<KeyValuePair<int, int>> PendingJobs { get => pendingJobs; set => SetProperty(ref pendingJobs, value); }

        protected override Task OnNotifyDataChanged(MELDEZODashboardDataPackage dashboardData)
        {
            // With null data, both properties keep their previous values and are not cleared.
            if (dashboardData != null)
            {
                // Entries with zero or negative counts are dropped and the rest are sorted by key;
                // for example, {3:0, 7:2, 1:5} gives [(1,5), (7,2)].
                PendingJobs = dashboardData.PendingJobsCount.Where(o => o.Value > 0).OrderBy(o => o.Key).ToList();
                // Summed over the filtered list, so the example above gives 7, matching the
                // entries shown.
                TotalPending = PendingJobs.Sum(o => o.Value);
            }
            return base.OnNotifyDataChanged(dashboardData);
        }
    }
}
