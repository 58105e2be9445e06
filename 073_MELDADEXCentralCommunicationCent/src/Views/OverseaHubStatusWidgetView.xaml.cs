/*
 * Code-behind for the oversea hub status widget. The ViewModel attribute ties it to
 * OverseaHubStatusWidgetViewModel, and DashboardViewModel loads it as the last of its widgets.
 */
using MELDADEX.Central.Communication.Assistant.Views.Dashboard;
using MELDADEX.Central.Communication.Central.Assistant.ViewModels;
using MELDADEX.Framework;
using MELDADEX.Framework.MVVM.Attributes;
using MELDADEX.Framework.UI.MVVM;
using System.Windows.Controls;

namespace MELDADEX.Central.Communication.Central.Assistant.Views
{
    /// <summary>
    /// Interaction logic for OverseaHubStatusWidgetView.xaml
    /// </summary>
    [ViewModel(typeof(OverseaHubStatusWidgetViewModel))]
    public partial class OverseaHubStatusWidgetView : UserControl, IDashboardWidgetView
    {
        #region Ctor
        public OverseaHubStatusWidgetView()
        {
            InitializeComponent();
        } 
        #endregion
    }
}
