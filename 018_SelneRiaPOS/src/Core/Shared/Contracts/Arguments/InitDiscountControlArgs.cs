/*
 * Extends InitRHDialogArgument with discount inputs: a percent flag, a decimal maximum amount, the
 * current-item and all-items discount methods, and the selected transaction item.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;

    public class InitDiscountControlArgs : InitRHDialogArgument
    {
        public bool IsPercent { get; set; }

        public decimal MaximumAmount { get; set; }

        public DiscountItemMethod DiscountCurrentItem { get; set; }

        public DiscountAllItemsMethod DiscountAllItems { get; set; }

        public ITransactionItem SelectedTransactionItem { get; set; }
    }
}
