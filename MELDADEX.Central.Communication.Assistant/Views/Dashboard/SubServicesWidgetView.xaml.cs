/*
 * Code-behind for the sub-services widget. The ViewModel attribute names
 * SubServicesWidgetViewModel as the view model type for this view.
 */
using System.Windows.Controls;
using MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard;
using MELDADEX.Framework.MVVM.Attributes;

namespace MELDADEX.Central.Communication.Assistant.Views.Dashboard
{
    [ViewModel(typeof(SubServicesWidgetViewModel))]
    public partial class SubServicesWidgetView : UserControl, IDashboardWidgetView
    {
        public SubServicesWidgetView()
        {
            InitializeComponent();
        }
    }
}
