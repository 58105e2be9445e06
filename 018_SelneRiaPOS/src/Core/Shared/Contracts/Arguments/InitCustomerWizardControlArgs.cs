/*
 * Extends InitRHDialogArgument with an ICustomer and a DisplayHistory flag for the customer
 * wizard.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    public class InitCustomerWizardControlArgs : InitRHDialogArgument
    {
        public ICustomer Customer { get; set; }

        public bool DisplayHistory { get; set; }
    }
}
