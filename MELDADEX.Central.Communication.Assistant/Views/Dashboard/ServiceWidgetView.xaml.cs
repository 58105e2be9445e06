/*
 * Code-behind for the service widget. The ViewModel attribute names ServiceWidgetViewModel as the
 * view model type for this view.
 */
using System.Windows.Controls;
using MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard;
using MELDADEX.Framework.MVVM.Attributes;

namespace MELDADEX.Central.Communication.Assistant.Views.Dashboard
{
    [ViewModel(typeof(ServiceWidgetViewModel))]
    public partial class ServiceWidgetView : UserControl, IDashboardWidgetView
    {
        public ServiceWidgetView()
        {
            InitializeComponent();
        }
    }
}
