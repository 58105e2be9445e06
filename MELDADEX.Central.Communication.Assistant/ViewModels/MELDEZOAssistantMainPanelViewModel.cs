using MELDADEX.Central.Communication.Services;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.ViewModels
{
    /// <summary>
    /// The assistant's main panel: the dashboard, with its widgets on the assistant's context, and
    /// the settings, with the assistant extensions the controller loaded.
    /// </summary>
    public class MELDEZOAssistantMainPanelViewModel : ViewModelBase, IRMHCAssistantMainPanelViewModel
    {
        public MELDEZOAssistantMainPanelViewModel(IRMHCAssistantDashboardViewModel dashboard, IRMHCAssistantSettingsViewModel settings, MELDEZOAssistantController controller)
        {
            Dashboard = dashboard;
            Settings = settings;
            Dashboard.Load(controller.AssistantContext);
            Settings.Extensions = controller.AssistantExtensions;
        }

        public IRMHCAssistantDashboardViewModel Dashboard { get; }

        public IRMHCAssistantSettingsViewModel Settings { get; }
    }
}
