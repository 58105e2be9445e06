namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with an IItemTax and a flag for selecting tax per item.
    /// </summary>
    public class InitSelectTaxControlArgs : InitRHDialogArgument
    {
        public bool IsSelectTaxForItem { get; set; }

        public IItemTax ItemTax { get; set; }
    }
}
