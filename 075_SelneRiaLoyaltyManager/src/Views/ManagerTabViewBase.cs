/*
 * The base for the manager's tab pages. It is a RadTabItem that, when it is about to be selected,
 * lets the tab being left approve or refuse the switch through its SelectionChangingCommand. After
 * an approved switch, it tells the new tab's view model which view model was active before. Tabs
 * not hosted directly in a RadTabControl, or switches away from a tab with no command, skip both
 * steps.
 */
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.Manager.ViewModels;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SelneRia.Loyalty.Manager.Views
{
    public class ManagerTabViewBase : RadTabItem, IView
    {
        /// <summary>
        /// A dependency property, so it can be bound from XAML; it is consulted only on the tab
        /// being left.
        /// </summary>
        public static DependencyProperty SelectionChangingCommandProperty = DependencyProperty.Register("SelectionChangingCommand", typeof(ICommand), typeof(ManagerTabViewBase));

        public ICommand SelectionChangingCommand
        {
            get { return (ICommand)GetValue(SelectionChangingCommandProperty); }
            set { SetValue(SelectionChangingCommandProperty, value); }
        }

        protected override void OnIsSelectedChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                var tabParent = this.Parent as RadTabControl;
                if (tabParent == null)
                {
                    base.OnIsSelectedChanged(oldValue, newValue);
                    return;
                }

                // Read before the base call, SelectedItem is treated as the tab being left.
                var oldTab = tabParent.SelectedItem as ManagerTabViewBase;

                if (oldTab == null || oldTab.SelectionChangingCommand == null)
                {
                    base.OnIsSelectedChanged(oldValue, newValue);
                    return;
                }

                // The old tab's command, called with true, decides the switch; if allowed, it runs
                // before this tab takes the selection.
                if (oldTab.SelectionChangingCommand.CanExecute(true))
                {
                    oldTab.SelectionChangingCommand.Execute(true);

                    base.OnIsSelectedChanged(oldValue, newValue);

                    var newTab = tabParent.SelectedItem as ManagerTabViewBase;

                    if (newTab?.DataContext != null)
                    {
                        if (newTab.DataContext is ManagerViewModelBase viewModel)
                        {
                            // The old view model is null when the old tab's DataContext is not a
                            // ManagerViewModelBase.
                            viewModel.OnAfterIsSelectedChanged(oldTab.DataContext as ManagerViewModelBase);
                        }
                    }
                }
                else
                {
                    // The switch was refused, so this tab is deselected again and the old tab
                    // stays in place.
                    this.IsSelected = false;
                }
            }
            else
            {
                base.OnIsSelectedChanged(oldValue, newValue);
            }        
        }

        /// <summary>
        /// Gets or sets DataContext object for binding.
        /// </summary>
        object IView.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }
    }
}
