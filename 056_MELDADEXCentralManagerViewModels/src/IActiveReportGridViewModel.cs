using MELDADEX.APP.DB;
using MELDADEX.Reports.Core;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The memorized report list: the report it shows, its table view, and a refresh.
    /// </summary>
    public interface IActiveReportGridViewModel
    {
        ReportDefinition ActiveReportDefinition { get; }
        rrTableView tableView { get; }
        void RefreshView();
    }
}
