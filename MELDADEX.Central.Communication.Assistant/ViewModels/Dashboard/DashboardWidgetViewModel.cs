using System.Threading.Tasks;
using MELDADEX.Central.Communication.Services;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard
{
    /// <summary>
    /// Base of the dashboard's widgets: told of each round of the assistant's data (null when there
    /// is none) and of its view being loaded.
    /// </summary>
    public abstract class DashboardWidgetViewModel : ViewModelBase
    {
        private bool isServiceRunning;

        public MELDEZOAssistantContext AssistantContext { get; set; }

        public bool IsServiceRunning { get => isServiceRunning; private set => SetProperty(ref isServiceRunning, value); }

        public Task NotifyDataChanged(MELDEZODashboardDataPackage dashboardData)
        {
            IsServiceRunning = dashboardData?.IsServiceRunning ?? false;
            return OnNotifyDataChanged(dashboardData);
        }

        public void ViewLoaded()
        {
            OnViewLoaded();
        }

        protected virtual Task OnNotifyDataChanged(MELDEZODashboardDataPackage dashboardData)
        {
            return Task.CompletedTask;
        }

        protected virtual void OnViewLoaded()
        {
        }
    }
}
