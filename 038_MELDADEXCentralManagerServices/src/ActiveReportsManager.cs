/*
 * Exposes report loading through IActiveReportsManager by handing the report definition and table
 * view to the injected report commands and returning the DataSet they produce, with no extra
 * processing.
 */
using MELDADEX.APP.DB;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Reports.Core;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services
{
    public class ActiveReportsManager : IActiveReportsManager
    {
        private readonly IConnectionStringFactory _csf;
        private readonly IActiveReportCommands _activeReportCommands;

        public ActiveReportsManager(IConnectionStringFactory csf, IActiveReportCommands reportCommands)
        {
            _csf = csf;
            _activeReportCommands = reportCommands;
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an
        /// IActiveReportsManager reference; because the method is async, any exception from the
        /// commands surfaces through the returned task.
        /// </summary>
        async Task<DataSet> IActiveReportsManager.LoadReportAsync(ReportDefinition reportDef, rrTableView tableView)
        {
            return await _activeReportCommands.LoadReportAsync(reportDef, tableView);
        }
    }
}
