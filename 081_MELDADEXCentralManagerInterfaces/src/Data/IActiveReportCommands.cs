/*
 * Declares one asynchronous load that fills a DataSet from a report definition and a table view.
 */
using MELDADEX.APP.DB;
using MELDADEX.Reports.Core;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IActiveReportCommands
    {
        Task<DataSet> LoadReportAsync(ReportDefinition reportDef, rrTableView tableView);
    }
}
