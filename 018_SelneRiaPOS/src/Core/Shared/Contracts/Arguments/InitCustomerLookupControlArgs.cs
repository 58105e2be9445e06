/*
 * Extends InitRHDialogArgument with a search Criteria string and an IsForce flag.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    public class InitCustomerLookupControlArgs : InitRHDialogArgument
    {
        public string Criteria { get; set; }

        public bool IsForce { get; set; }
    }
}
