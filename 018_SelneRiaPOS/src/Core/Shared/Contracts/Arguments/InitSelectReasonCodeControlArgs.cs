namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using System.Collections.Generic;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;

    /// <summary>
    /// Extends InitRHDialogArgument with a list of ReasonCodeType values and an IsRequired flag. It
    /// also carries flags for applying to all items or to multiple items, the transaction item, and
    /// a nullable new price.
    /// </summary>
    public class InitSelectReasonCodeControlArgs : InitRHDialogArgument
    {
        public List<ReasonCodeType> Types { get; set; }

        public bool IsRequired { get; set; }

        public bool IsApplyingAllItemsReasonCode { get; set; }

        public bool IsApplyingMultipleItem { get; set; }

        public ITransactionItem Item { get; set; }

        public decimal? NewPrice { get; set; }
    }
}
