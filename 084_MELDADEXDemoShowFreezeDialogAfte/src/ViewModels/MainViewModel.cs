/*
 * Dialog view model. Its OK command waits 30 seconds before it closes with true and requests
 * disposal. Cancel closes with false and hides the transaction dashboard if it is visible.
 */
using System.ComponentModel.Composition;
using System.Threading;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace MELDADEXDemoShowFreezeDialogAfterTender.ViewModels
{
    public class MainViewModel : RHDialogViewModelBase
    {
        protected override void OnExecuteOkCommand(object parameter)
        {
             base.OnExecuteOkCommand(parameter);
            // Thread.Sleep blocks the current thread for 30000 ms, so nothing else on that thread
            // runs until the wait ends.
            Thread.Sleep(30000);
            Close(true);
			base.OnRequestDispose();
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            Close(false);
            if (base.TransactionViewModel.IsDashboardVisible)
            {
                base.TransactionViewModel.IsDashboardVisible = false;
            }
        }
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
        }
    }
}
