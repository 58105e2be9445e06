/*
 * Content panel for a customer that offers a global purchase history command. Running it first
 * checks that the central service answers. Only then does it resolve the history dialog from the
 * service provider, initialise it with the current customer and show it modally. Customer change
 * notifications are skipped when the same instance is assigned again.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.Models;
using MELDADEX.Central.POS.Extension.Transaction.Views;

namespace MELDADEX.Central.POS.Extension.Transaction.ViewModels
{
    public class CustomerPanelContentViewModel : ViewModelBase
    {
        private ICommand showGlobalHistoryCommand;
        private ICustomer customer;


        public CustomerPanelContentViewModel(IView view) : base(view)
        {
        }

        public ICustomer Customer
        {
            get { return customer; }
            set
            {
                // Uses a reference check, so assigning the same customer raises no notification.
                if (this.customer == value)
                {
                    return;
                }
                this.customer = value;

                this.NotifyPropertyChanged("Customer");
            }
        }

        public ICommand ShowGlobalHistoryCommand
        {
            get
            {
                if (showGlobalHistoryCommand == null)
                {
                    showGlobalHistoryCommand = new DelegateCommand(OnExecuteShowGlobalHistoryCommand);
                }
                return showGlobalHistoryCommand;
            }
        }

        /// <summary>
        /// Blocks until the central health check completes. A failed check logs an error and opens
        /// nothing. If the service provider does not return the history view, the command does
        /// nothing either.
        /// </summary>
        void OnExecuteShowGlobalHistoryCommand()
        {
            bool healthCheck = Task.Run(async () =>
            {
                return await ApiConsumerHelper.CheckServerHealth();
            }).Result;

            if (!healthCheck)
            {
                Logger.WriteError("Failed to connect to central service. Ensure MELDADEX Central Server service is running.");
                return;
            }

            var globalHistoryView = ServiceProvider.Instance.GetService(typeof(GlobalPurchaseHistoryView)) as GlobalPurchaseHistoryView;

            if (globalHistoryView != null)
            {
                // The view must be initialised with the customer before ShowDialog, because the
                // dialog is modal and the command waits until it closes.
                globalHistoryView.Init(new InitPurchaseHistoryDialogArgument { Customer = this.Customer });
                globalHistoryView.ShowDialog();
            }
        }
    }
}
