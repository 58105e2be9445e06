/*
 * Carries the settings and the computed amount for one sales tax on a transaction. These include
 * the taxable amount, VAT percentage, bracket figures, item minimum and maximum, and flags. The
 * only logic is in the ComputeTaxType setter, which sets IsComputeTax true exactly when the type
 * is ComputeTax and false for every other type.
 */
namespace SelneRia.POS.Models.Transaction
{
    using System.ComponentModel;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;

    public class TransactionSalesTax : BaseModel, ITransactionSalesTax
    {
        /// <summary>
        /// This is the backing field for ComputeTaxType. Writing it directly skips the update of
        /// IsComputeTax, so assign through the property.
        /// </summary>
        private ComputeTaxType computeTaxType;

        public event PropertyChangedEventHandler PropertyChanged;

        public ISalesTax SalesTax { get; set; }

        public decimal Amount { get; set; }

        public bool OnReceipt { get; set; }

        /// <summary>
        /// This setter is public too, so a direct assignment can disagree with ComputeTaxType until
        /// ComputeTaxType is set again.
        /// </summary>
        public bool IsComputeTax { get; set; }

        public bool IncludePreviousTax { get; set; }

        public decimal TaxableAmount { get; set; }

        public float VATPercentage { get; set; }

        public bool UsePartialDollar { get; set; }

        /// <summary>
        /// Bracket00 through Bracket30 hold 31 values, one more than the BracketValue series, which
        /// starts at 01. Pairing them by number therefore does not line up from zero.
        /// </summary>
        public decimal Bracket00 { get; set; }
        public decimal Bracket01 { get; set; }
        public decimal Bracket02 { get; set; }
        public decimal Bracket03 { get; set; }
        public decimal Bracket04 { get; set; }
        public decimal Bracket05 { get; set; }
        public decimal Bracket06 { get; set; }
        public decimal Bracket07 { get; set; }
        public decimal Bracket08 { get; set; }
        public decimal Bracket09 { get; set; }
        public decimal Bracket10 { get; set; }
        public decimal Bracket11 { get; set; }
        public decimal Bracket12 { get; set; }
        public decimal Bracket13 { get; set; }
        public decimal Bracket14 { get; set; }
        public decimal Bracket15 { get; set; }
        public decimal Bracket16 { get; set; }
        public decimal Bracket17 { get; set; }
        public decimal Bracket18 { get; set; }
        public decimal Bracket19 { get; set; }
        public decimal Bracket20 { get; set; }
        public decimal Bracket21 { get; set; }
        public decimal Bracket22 { get; set; }
        public decimal Bracket23 { get; set; }
        public decimal Bracket24 { get; set; }
        public decimal Bracket25 { get; set; }
        public decimal Bracket26 { get; set; }
        public decimal Bracket27 { get; set; }
        public decimal Bracket28 { get; set; }
        public decimal Bracket29 { get; set; }
        public decimal Bracket30 { get; set; }

        public decimal BracketValue01 { get; set; }
        public decimal BracketValue02 { get; set; }
        public decimal BracketValue03 { get; set; }
        public decimal BracketValue04 { get; set; }
        public decimal BracketValue05 { get; set; }
        public decimal BracketValue06 { get; set; }
        public decimal BracketValue07 { get; set; }
        public decimal BracketValue08 { get; set; }
        public decimal BracketValue09 { get; set; }
        public decimal BracketValue10 { get; set; }
        public decimal BracketValue11 { get; set; }
        public decimal BracketValue12 { get; set; }
        public decimal BracketValue13 { get; set; }
        public decimal BracketValue14 { get; set; }
        public decimal BracketValue15 { get; set; }
        public decimal BracketValue16 { get; set; }
        public decimal BracketValue17 { get; set; }
        public decimal BracketValue18 { get; set; }
        public decimal BracketValue19 { get; set; }
        public decimal BracketValue20 { get; set; }
        public decimal BracketValue21 { get; set; }
        public decimal BracketValue22 { get; set; }
        public decimal BracketValue23 { get; set; }
        public decimal BracketValue24 { get; set; }
        public decimal BracketValue25 { get; set; }
        public decimal BracketValue26 { get; set; }
        public decimal BracketValue27 { get; set; }
        public decimal BracketValue28 { get; set; }
        public decimal BracketValue29 { get; set; }
        public decimal BracketValue30 { get; set; }

        /// <summary>
        /// These are stored exactly as given. The class does not check that ItemMinimum is at most
        /// ItemMaximum.
        /// </summary>
        public decimal ItemMinimum { get; set; }

        public decimal ItemMaximum { get; set; }

        public bool ApplyOverMinimum { get; set; }

        public ComputeTaxType ComputeTaxType
        {
            get
            {
                return this.computeTaxType;
            }

            set
            {
                this.computeTaxType = value;
                // Moving from ComputeTax to any other type clears IsComputeTax, and setting
                // ComputeTax again restores it.
                this.IsComputeTax = this.computeTaxType == ComputeTaxType.ComputeTax;
            }
        }
    }
}
