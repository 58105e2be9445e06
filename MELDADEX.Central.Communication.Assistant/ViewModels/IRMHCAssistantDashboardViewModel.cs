/*
 * Contract for the dashboard view model: the widget views it shows, plus Load, which hands it the
 * assistant context.
 */
using System.Collections.ObjectModel;
using MELDADEX.Central.Communication.Services;
using MELDADEX.Central.Communication.Assistant.Views.Dashboard;

namespace MELDADEX.Central.Communication.Assistant.ViewModels
{
    public interface IRMHCAssistantDashboardViewModel
    {
        ObservableCollection<IDashboardWidgetView> Widgets { get; }

        void Load(MELDEZOAssistantContext context);
    }
}
