/*
 * Backs three administrator commands on the loyalty settings tab. Each command is built the first
 * time its property is read and then reused. Each one runs one LoyaltyTransactionModel operation
 * and then ReloadData, so the tab shows the result. Refresh runs only if AskForSaveChange returns
 * true. Recalculate runs only after a confirmation. Reinitialize asks nothing and reports success
 * once done.
 */
using System.Windows.Input;
using SelneRia.Loyalty.Common.Helpers;
using SelneRia.Loyalty.Manager.Views;
using SelneRia.Loyalty.Resources;
using SelneRia.POS.Core.Shared.Commands;

namespace SelneRia.Loyalty.Manager.ViewModels
{
    /// <summary>
    /// The settings tab (administrators only): reads the loyalty data again, recalculates the
    /// points totals and batches from the history, and runs the table set-up again.
    /// </summary>
    public class SettingsViewModel : ManagerViewModelBase
    {
        /// <summary>
        /// Each of these stays null until its property's first read, which stores the command.
        /// </summary>
        private ICommand refreshDatabaseCommand;
        private ICommand recalculateDatabaseCommand;
        private ICommand reinitializeDatabaseCommand;

        public SettingsViewModel(ManagerTabViewBase view)
            : base(view)
        {
        }

        public ICommand RefreshDatabaseCommand
        {
            get
            {
                // The ?? operator creates the command only on the first read and returns that same
                // instance afterwards.
                return refreshDatabaseCommand ?? (refreshDatabaseCommand = new DelegateCommand(ExecuteRefreshDatabaseCommand));
            }
        }

        public ICommand RecalculateDatabaseCommand
        {
            get
            {
                return recalculateDatabaseCommand ?? (recalculateDatabaseCommand = new DelegateCommand(ExecuteRecalculateDatabaseCommand));
            }
        }

        public ICommand ReinitializeDatabaseCommand
        {
            get
            {
                return reinitializeDatabaseCommand ?? (reinitializeDatabaseCommand = new DelegateCommand(ExecuteReinitializeDatabaseCommand));
            }
        }

        private void ExecuteRefreshDatabaseCommand()
        {
            // When AskForSaveChange does not return true, the reload is skipped and the data stays
            // as it is.
            if (AskForSaveChange())
            {
                LoyaltyTransactionModel.ReloadData();
            }
        }

        private void ExecuteRecalculateDatabaseCommand()
        {
            // The comparison with true lets only a true answer proceed. Any other answer leaves
            // the data untouched.
            if (MessageHelper.Confirm(Strings.ReCalculateDb_Message) == true)
            {
                // The totals are recalculated first and then read back. Reloading in the other
                // order would show the old figures.
                LoyaltyTransactionModel.RecalculatePointData();
                LoyaltyTransactionModel.ReloadData();
            }
        }

        private void ExecuteReinitializeDatabaseCommand()
        {
            // Unlike the other two commands, this one asks for no confirmation before setting up
            // the tables again.
            LoyaltyTransactionModel.CreateDataTables();
            LoyaltyTransactionModel.ReloadData();
            MessageHelper.Alert(Strings.ReInitializeDbSuccessful_Message);
        }
    }
}
