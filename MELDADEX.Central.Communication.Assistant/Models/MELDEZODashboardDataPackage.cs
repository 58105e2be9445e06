using System.Collections.Generic;
using MELDADEX.Communication.Flash.Models;

namespace MELDADEX.Central.Communication.Models
{
    /// <summary>
    /// What the assistant's dashboard shows, gathered each round: whether the service answers,
    /// the state of each store hub, and the jobs waiting for each destination.
    /// </summary>
    public class MELDEZODashboardDataPackage
    {
        public bool IsServiceRunning { get; set; }

        public List<MELDADEXFlashOverseaHubStatus> OverseaHubStatuses { get; set; } = new List<MELDADEXFlashOverseaHubStatus>();

        public Dictionary<int, int> PendingJobsCount { get; set; } = new Dictionary<int, int>();
    }
}
