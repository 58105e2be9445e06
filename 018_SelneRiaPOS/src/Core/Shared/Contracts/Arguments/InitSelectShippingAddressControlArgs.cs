namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with the ICustomer whose shipping address is being selected.
    /// </summary>
    public class InitSelectShippingAddressControlArgs : InitRHDialogArgument
    {
        public ICustomer Customer { get; set; }
    }
}
