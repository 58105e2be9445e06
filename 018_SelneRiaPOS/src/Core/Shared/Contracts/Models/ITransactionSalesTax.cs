/*
 * Describes one sales tax as used in the ITransactionItem and ITransactionItemTax collections: the
 * ISalesTax it comes from, a decimal Amount and TaxableAmount, receipt and computation flags, a
 * VAT rate, item minimum and maximum, and a bracket table. Every member is settable.
 */
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("ITransactionSalesTax", "ITransactionSalesTax", "753a18eb-832d-4a17-acb5-537f58a6fbf5", true, false, "Model")]
    public interface ITransactionSalesTax : IModel, INotifyPropertyChanged
    {
        #region member description comments

        ISalesTax SalesTax { get; set; }
        decimal Amount { get; set; }
        bool OnReceipt { get; set; }
        bool IsComputeTax { get; set; }
        bool IncludePreviousTax { get; set; }

        /// <summary>
        /// XStore (Pricing): MatrixSalesTax.TaxableAmount
        /// </summary>
        decimal TaxableAmount { get; set; }

        /// <summary>
        /// VATPercentage is a float while amounts are decimal. A float-to-decimal cast must be
        /// explicit and keeps at most seven significant digits, so (decimal)7.7f yields 7.7.
        /// </summary>
        float VATPercentage { get; set; }
        bool ApplyOverMinimum { get; set; }
        /// <summary>
        /// ItemMinimum and ItemMaximum are decimal bounds next to the ApplyOverMinimum flag; as an
        /// interface this contract cannot enforce ItemMinimum &lt;= ItemMaximum.
        /// </summary>
        decimal ItemMinimum { get; set; }
        decimal ItemMaximum { get; set; }
        bool UsePartialDollar { get; set; }

        /// <summary>
        /// There are 31 Bracket properties (Bracket00 to Bracket30) and 30 BracketValue properties
        /// (BracketValue01 to BracketValue30). A loop over both sets by the same suffix therefore
        /// finds no BracketValue00.
        /// </summary>
        decimal Bracket00 { get; set; }

        decimal Bracket01 { get; set; }
        decimal Bracket02 { get; set; }
        decimal Bracket03 { get; set; }
        decimal Bracket04 { get; set; }
        decimal Bracket05 { get; set; }
        decimal Bracket06 { get; set; }
        decimal Bracket07 { get; set; }
        decimal Bracket08 { get; set; }
        decimal Bracket09 { get; set; }
        decimal Bracket10 { get; set; }
        decimal Bracket11 { get; set; }
        decimal Bracket12 { get; set; }
        decimal Bracket13 { get; set; }
        decimal Bracket14 { get; set; }
        decimal Bracket15 { get; set; }
        decimal Bracket16 { get; set; }
        decimal Bracket17 { get; set; }
        decimal Bracket18 { get; set; }
        decimal Bracket19 { get; set; }
        decimal Bracket20 { get; set; }
        decimal Bracket21 { get; set; }
        decimal Bracket22 { get; set; }
        decimal Bracket23 { get; set; }
        decimal Bracket24 { get; set; }
        decimal Bracket25 { get; set; }
        decimal Bracket26 { get; set; }
        decimal Bracket27 { get; set; }
        decimal Bracket28 { get; set; }
        decimal Bracket29 { get; set; }
        decimal Bracket30 { get; set; }
        decimal BracketValue01 { get; set; }
        decimal BracketValue02 { get; set; }
        decimal BracketValue03 { get; set; }
        decimal BracketValue04 { get; set; }
        decimal BracketValue05 { get; set; }
        decimal BracketValue06 { get; set; }
        decimal BracketValue07 { get; set; }
        decimal BracketValue08 { get; set; }
        decimal BracketValue09 { get; set; }
        decimal BracketValue10 { get; set; }
        decimal BracketValue11 { get; set; }
        decimal BracketValue12 { get; set; }
        decimal BracketValue13 { get; set; }
        decimal BracketValue14 { get; set; }
        decimal BracketValue15 { get; set; }
        decimal BracketValue16 { get; set; }
        decimal BracketValue17 { get; set; }
        decimal BracketValue18 { get; set; }
        decimal BracketValue19 { get; set; }
        decimal BracketValue20 { get; set; }
        decimal BracketValue21 { get; set; }
        decimal BracketValue22 { get; set; }
        decimal BracketValue23 { get; set; }
        decimal BracketValue24 { get; set; }
        decimal BracketValue25 { get; set; }
        decimal BracketValue26 { get; set; }
        decimal BracketValue27 { get; set; }
        decimal BracketValue28 { get; set; }
        decimal BracketValue29 { get; set; }
        decimal BracketValue30 { get; set; }
        /// <summary>
        /// ComputeTaxType is an enum that can be set independently of the bool IsComputeTax.
        /// </summary>
        ComputeTaxType ComputeTaxType { get; set; }

        #endregion
    }
}
