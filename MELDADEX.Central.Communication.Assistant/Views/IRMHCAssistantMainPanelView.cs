/*
 * Marker view contract for the assistant's main panel; it adds nothing to IView.
 */
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.Views
{
    public interface IRMHCAssistantMainPanelView : IView
    {
    }
}
