/*
 * Builds the dashboard's widget list. Load keeps the assistant context, empties Widgets and has
 * the subclass's LoadWidgets call LoadWidget once per widget view type. LoadWidget makes the view,
 * attaches its view model through ViewManager and, when that is a DashboardWidgetViewModel, hands
 * it the context and wires it to each data round and to the view's Loaded event. Load must run
 * first, since LoadWidget reads the context it stores.
 */
using System.Collections.ObjectModel;
using System.Windows;
using MELDADEX.Central.Communication.Services;
using MELDADEX.Central.Communication.Assistant.ViewModels.Dashboard;
using MELDADEX.Central.Communication.Assistant.Views.Dashboard;
using MELDADEX.Framework.MVVM.Managers;
using MELDADEX.Framework.UI.MVVM;

namespace MELDADEX.Central.Communication.Assistant.ViewModels
{
    /// <summary>
    /// The dashboard: the widgets LoadWidgets names, each with its view model on the assistant's
    /// context, told of each round of the context's data and of its view being loaded.
    /// </summary>
    public abstract class MELDEZOAssistantDashboardV2ViewModel : ViewModelBase, IRMHCAssistantDashboardViewModel
    {
        private MELDEZOAssistantContext context;

        public ObservableCollection<IDashboardWidgetView> Widgets { get; } = new ObservableCollection<IDashboardWidgetView>();

        public void Load(MELDEZOAssistantContext context)
        {
            this.context = context;
            Widgets.Clear();
            LoadWidgets();
        }

        protected abstract void LoadWidgets();

        protected void LoadWidget<TView>() where TView : IDashboardWidgetView, new()
        {
            var view = new TView();
            if (ViewManager.AttachViewModel(view) is DashboardWidgetViewModel viewModel)
            {
                viewModel.AssistantContext = context;
                // The task NotifyDataChanged returns is not awaited, so raising the event does not
                // wait for the widget.
                context.DashboardDataChanged += package => viewModel.NotifyDataChanged(package);
                if (view is FrameworkElement element)
                {
                    element.Loaded += (sender, e) => viewModel.ViewLoaded();
                }
            }
            // A view whose view model is not a DashboardWidgetViewModel is still shown, but gets
            // no context or data.
            Widgets.Add(view);
        }
    }
}
