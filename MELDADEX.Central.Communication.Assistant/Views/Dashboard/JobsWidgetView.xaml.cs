/*
 * Code-behind for the jobs widget. The ViewModel attribute names JobsWidgetViewModel as the view
 * model type for this view.
 */
using System.Windows.Controls;
using MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard;
using MELDADEX.Framework.MVVM.Attributes;

namespace MELDADEX.Central.Communication.Assistant.Views.Dashboard
{
    [ViewModel(typeof(JobsWidgetViewModel))]
    public partial class JobsWidgetView : UserControl, IDashboardWidgetView
    {
        public JobsWidgetView()
        {
            InitializeComponent();
        }
    }
}
