/*
 * Hooks the POS transaction's after-tender event so that every tender opens a modal dialog that
 * hosts MainView. The dialog's result then decides whether that event is cancelled. The
 * constructor fetches the transaction from the shared service provider and subscribes only when
 * one is registered. The handler runs the dialog and copies its boolean result into the event's
 * Cancel flag.
 */
using System.ComponentModel.Composition;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Services;
using MELDADEXDemoShowFreezeDialogAfterTender.Views;
using System.ComponentModel;

namespace MELDADEXDemoShowFreezeDialogAfterTender
{
    [Export(typeof(ICustomExtension))]
    [ExtensionMetadata("MELDADEXDemoActiveViewController", "MELDADEXDemoActiveViewController Loader", "Retail Management Hero", "F5DF0176-E80B-4B8A-919B-92E9952AD37A", 1, 0, 0)]
    public class MELDADEXDemoShowFreezeDialogAfterTenderController : ICustomExtension
    {
        public ITransaction Transaction { get; set; }
        public SelneRia.POS.Core.Shared.Contracts.ViewModels.ITransactionViewModel TransactionViewModel { get; set; }

        public MELDADEXDemoShowFreezeDialogAfterTenderController()
        {
            if (ServiceProvider.Instance.IsRegistered(typeof(ITransaction)))
            {
                Transaction = (ITransaction)ServiceProvider.Instance.GetService(typeof(ITransaction));
            }

            // If no transaction service is registered, Transaction stays null and the handler is
            // never attached, so no dialog appears.
            if (Transaction != null)
            {
                Transaction.TenderEvent_After += Transaction_TenderEvent_After;
            }
        }

        private void Transaction_TenderEvent_After(object sender, CancelEventArgs e)
        {
            var flag = ShowDiaglog();
            // A true dialog result sets Cancel on the after-tender event, and false leaves it
            // uncancelled.
            e.Cancel = flag;
        }

        bool ShowDiaglog()
        {
            var contorol = new MainView();
            // Init is called with a null argument, so the view starts with no initialisation data.
            contorol.Init(null);
            var dialog = new RHDialog();
            dialog.ShowDialog(contorol);
            return (bool)dialog.DialogResult;
        }
    }
}
