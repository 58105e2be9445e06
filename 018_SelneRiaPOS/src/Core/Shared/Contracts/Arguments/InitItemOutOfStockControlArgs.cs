namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    /// Extends InitRHDialogArgument with the item, the current transaction item, a double requested
    /// quantity, and a nullable price with its PriceSource. It also carries flags for increasing
    /// the item quantity and for ignoring roll-up.
    /// </summary>
    public class InitItemOutOfStockControlArgs : InitRHDialogArgument
    {
        public IItem Item { get; set; }

        public ITransactionItem CurrentTransactionItem { get; set; }

        public double RequestedQuantity { get; set; }

        public decimal? Price { get; set; }

        public PriceSource PriceSource { get; set; }

        public bool IsIncreaseItemQuantity { get; set; }

        public bool IsIgnoreRollUp { get; set; }
    }
}
