/*
 * Code-behind for the worksheet widget. The ViewModel attribute ties it to
 * WorksheetWidgetViewModel, and DashboardViewModel loads it among its dashboard widgets.
 */
using MELDADEX.Central.Communication.Assistant.Views.Dashboard;
using MELDADEX.Central.Communication.Central.Assistant.ViewModels;
using MELDADEX.Framework.MVVM.Attributes;
using MELDADEX.Framework.UI.MVVM;
using System.Windows.Controls;

namespace MELDADEX.Central.Communication.Central.Assistant.Views
{
    /// <summary>
    /// Interaction logic for WorksheetWidgetView.xaml
    /// </summary>
    [ViewModel(typeof(WorksheetWidgetViewModel))]
    public partial class WorksheetWidgetView : UserControl, IDashboardWidgetView
    {
        #region Ctor
        public WorksheetWidgetView()
        {
            InitializeComponent();
        } 
        #endregion
    }
}
