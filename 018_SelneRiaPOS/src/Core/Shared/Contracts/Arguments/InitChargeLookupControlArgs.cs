/*
 * Extends InitRHDialogArgument with a decimal Price for the charge lookup control.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    public class InitChargeLookupControlArgs : InitRHDialogArgument
    {
        public decimal Price { get; set; }
    }
}
