/*
 * The main panel's view model exposes the dashboard and settings view models.
 */
namespace MELDADEX.Central.Communication.Assistant.ViewModels
{
    public interface IRMHCAssistantMainPanelViewModel
    {
        IRMHCAssistantDashboardViewModel Dashboard { get; }

        IRMHCAssistantSettingsViewModel Settings { get; }
    }
}
