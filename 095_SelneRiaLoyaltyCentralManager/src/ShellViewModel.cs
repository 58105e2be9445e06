/*
 * Specializes the manager shell view model for the central Shell window, passing the window to the
 * base and adding no behavior of its own.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.CustomExtension.Framework.MVVM;
using SelneRia.Loyalty.CentralManager.Transactions;
using SelneRia.Loyalty.Common.Controllers;
using SelneRia.Loyalty.Manager.ViewModels;

namespace SelneRia.Loyalty.CentralManager
{
    public class ShellViewModel : Manager.ViewModels.ShellViewModel
    {
        public ShellViewModel(Shell view)
            : base(view)
        {
        }
    }
}
