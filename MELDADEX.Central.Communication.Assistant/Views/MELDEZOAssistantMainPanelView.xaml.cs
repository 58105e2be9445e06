/*
 * Code-behind for the main panel. The ViewModel attribute names the panel's view model interface,
 * not a concrete class, as its view model type.
 */
using System.Windows.Controls;
using MELDADEX.Central.Communication.Assistant.ViewModels;
using MELDADEX.Framework.MVVM.Attributes;

namespace MELDADEX.Central.Communication.Assistant.Views
{
    [ViewModel(typeof(IRMHCAssistantMainPanelViewModel))]
    public partial class MELDEZOAssistantMainPanelView : UserControl, IRMHCAssistantMainPanelView
    {
        public MELDEZOAssistantMainPanelView()
        {
            InitializeComponent();
        }
    }
}
