/*
 * A WPF user control, exported through MEF as IStatsView, that shows transaction statistics bound
 * to a transaction view model. Init must run before the control loads. It takes the view model,
 * the current transaction and the main window from the shared ServiceProvider singleton and
 * registers this view. UserControl_Loaded then binds the view model and sets its date.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Contracts.Views;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel.Composition;

namespace SelneRia.POS.Views.StatsView
{
    /// <summary>
    /// Interaction logic for StatsView.xaml
    /// </summary>
    [Export(typeof(IStatsView))]
    public partial class StatsView : UserControl, IStatsView
    {
        #region Properties

        /// <summary>
        /// Instance of <see cref="ITransactionViewModel"/>
        /// </summary>
        #region ITransactionViewModel TransactionViewModel
        /// <summary>
        /// Instance of <see cref="ITransactionViewModel"/>
        /// </summary>
        private ITransactionViewModel TransactionViewModel { get; set; }

        #endregion ITransactionViewModel TransactionViewModel

        /// <summary>
        /// Instance of <see cref="IPOSMainWindow"/>
        /// </summary>
        private IPOSMainWindow mainWindow { get; set; }

        public ITransaction Transaction { get; set; }

        #endregion Properties

        public StatsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize instance of <see cref="StatsView"/>
        /// </summary>
        public void Init()
        {
            ServiceProvider sProvider = ServiceProvider.Instance;

            // A view model already registered with the provider replaces any local one. Otherwise
            // a view model already set on this control is registered, so other components share
            // that same instance.
            if (sProvider.IsRegistered(typeof(ITransactionViewModel)))
                TransactionViewModel = (ITransactionViewModel)sProvider.GetService(typeof(ITransactionViewModel));
            else if (!sProvider.IsRegistered(typeof(ITransactionViewModel)) && TransactionViewModel != null)
                sProvider.RegisterService(typeof(ITransactionViewModel), TransactionViewModel);

            // Registration only happens when none exists, so the first StatsView initialised stays
            // the registered view.
            if (!sProvider.IsRegistered(typeof(IStatsView)))
                sProvider.RegisterService(typeof(IStatsView), this);

            if (sProvider.IsRegistered(typeof(ITransaction)))
                this.Transaction = (ITransaction)sProvider.GetService(typeof(ITransaction));

            if (sProvider.IsRegistered(typeof(IPOSMainWindow)))
                mainWindow = (IPOSMainWindow)sProvider.GetService(typeof(IPOSMainWindow));
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Relies on Init having set TransactionViewModel; if it is still null, the date
            // assignment below throws.
            this.DataContext = TransactionViewModel;
            TransactionViewModel.Stats_SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// This parameterless void method hides the inherited UIElement.Focus. It sets logical
        /// focus within this control's scope and then keyboard focus on the statistics group combo
        /// box.
        /// </summary>
        public void Focus()
        {
            FocusManager.SetFocusedElement(this, StatGroupComboBox);
            StatGroupComboBox.Focus();
            Keyboard.Focus(StatGroupComboBox);
        }
    }
}
