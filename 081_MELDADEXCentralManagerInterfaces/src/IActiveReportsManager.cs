/*
 * Declares a report load that turns a report definition and table view into a DataSet.
 */
using MELDADEX.APP.DB;
using MELDADEX.Reports.Core;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IActiveReportsManager
    {
        Task<DataSet> LoadReportAsync(ReportDefinition reportDef, rrTableView tableView);
    }
}
