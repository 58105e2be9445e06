/*
 * Code-behind for the stores widget. The ViewModel attribute ties it to StoresWidgetViewModel, and
 * DashboardViewModel loads it as one of its dashboard widgets.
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
    /// Interaction logic for StoresWidgetView.xaml
    /// </summary>
    [ViewModel(typeof(StoresWidgetViewModel))]
    public partial class StoresWidgetView : UserControl, IDashboardWidgetView
    {
        #region Ctor
        public StoresWidgetView()
        {
            InitializeComponent();
        } 
        #endregion
    }
}
