/*
 * Describes one sales tax: a percentage or fixed amount, per-item minimum and maximum limits, a
 * partial-dollar flag, whether previous tax is included, and a bracket table. That table has 31
 * Bracket values numbered 00 to 30 beside 30 BracketValue entries numbered 01 to 30. Every member
 * except IsEnable is a plain auto-property without change notification. IsEnable keeps its value
 * in a private field and announces every assignment.
 */
namespace SelneRia.POS.Models.Transaction
{
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Summary description for SalesTaxModel.
    /// </summary>
    public class SalesTaxModel : CacheableModelBase, ISalesTax
    {
        #region ISalesTax Members

        // Private member variables
        private bool _isEnable;

        /// <summary>
        /// FixedAmount is decimal while Percentage is float, so code combining the two needs an
        /// explicit conversion.
        /// </summary>
        public decimal FixedAmount
        {
            get;
            set;
        }

        public int HQID
        {
            get;
            set;
        }

        /// <summary>
        /// ID is the key; ItemTaxModel refers to sales taxes through SalesTaxCollection and its ten
        /// numbered TaxID values, but neither class checks that those numbers match this ID.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        public int ID
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public float Percentage
        {
            get;
            set;
        }

        public bool UsePartialDollar
        {
            get;
            set;
        }

        /// <summary>
        /// ItemMaximum and, further down, ItemMinimum and ApplyOverMinimum are stored as given; no
        /// member here checks that the minimum lies below the maximum.
        /// </summary>
        public decimal ItemMaximum
        {
            get;
            set;
        }

        public bool IncludePreviousTax
        {
            get;
            set;
        }

        /// <summary>
        /// The brackets run Bracket00 to Bracket10 here and Bracket11 to Bracket30 after
        /// ItemMinimum and ApplyOverMinimum, 31 decimals in all, each 0 until set.
        /// </summary>
        public decimal Bracket00
        {
            get;
            set;
        }

        public decimal Bracket01
        {
            get;
            set;
        }

        public decimal Bracket02
        {
            get;
            set;
        }

        public decimal Bracket03
        {
            get;
            set;
        }

        public decimal Bracket04
        {
            get;
            set;
        }

        public decimal Bracket05
        {
            get;
            set;
        }

        public decimal Bracket06
        {
            get;
            set;
        }

        public decimal Bracket07
        {
            get;
            set;
        }

        public decimal Bracket08
        {
            get;
            set;
        }

        public decimal Bracket09
        {
            get;
            set;
        }

        public decimal Bracket10
        {
            get;
            set;
        }

        public string Code
        {
            get;
            set;
        }

        public decimal ItemMinimum
        {
            get;
            set;
        }

        public bool ApplyOverMinimum
        {
            get;
            set;
        }

        public decimal Bracket11
        {
            get;
            set;
        }

        public decimal Bracket12
        {
            get;
            set;
        }

        public decimal Bracket13
        {
            get;
            set;
        }

        public decimal Bracket14
        {
            get;
            set;
        }

        public decimal Bracket15
        {
            get;
            set;
        }

        public decimal Bracket16
        {
            get;
            set;
        }

        public decimal Bracket17
        {
            get;
            set;
        }

        public decimal Bracket18
        {
            get;
            set;
        }

        public decimal Bracket19
        {
            get;
            set;
        }

        public decimal Bracket20
        {
            get;
            set;
        }

        public decimal Bracket21
        {
            get;
            set;
        }

        public decimal Bracket22
        {
            get;
            set;
        }

        public decimal Bracket23
        {
            get;
            set;
        }

        public decimal Bracket24
        {
            get;
            set;
        }

        public decimal Bracket25
        {
            get;
            set;
        }

        public decimal Bracket26
        {
            get;
            set;
        }

        public decimal Bracket27
        {
            get;
            set;
        }

        public decimal Bracket28
        {
            get;
            set;
        }

        public decimal Bracket29
        {
            get;
            set;
        }

        public decimal Bracket30
        {
            get;
            set;
        }

        /// <summary>
        /// BracketValue numbering starts at 01, not 00, so the 31 Bracket entries face 30 values
        /// and Bracket00 has no BracketValue of the same number.
        /// </summary>
        public decimal BracketValue01
        {
            get;
            set;
        }

        public decimal BracketValue02
        {
            get;
            set;
        }

        public decimal BracketValue03
        {
            get;
            set;
        }

        public decimal BracketValue04
        {
            get;
            set;
        }

        public decimal BracketValue05
        {
            get;
            set;
        }

        public decimal BracketValue06
        {
            get;
            set;
        }

        public decimal BracketValue07
        {
            get;
            set;
        }

        public decimal BracketValue08
        {
            get;
            set;
        }

        public decimal BracketValue09
        {
            get;
            set;
        }

        public decimal BracketValue10
        {
            get;
            set;
        }

        public decimal BracketValue11
        {
            get;
            set;
        }

        public decimal BracketValue12
        {
            get;
            set;
        }

        public decimal BracketValue13
        {
            get;
            set;
        }

        public decimal BracketValue14
        {
            get;
            set;
        }

        public decimal BracketValue15
        {
            get;
            set;
        }

        public decimal BracketValue16
        {
            get;
            set;
        }

        public decimal BracketValue17
        {
            get;
            set;
        }

        public decimal BracketValue18
        {
            get;
            set;
        }

        public decimal BracketValue19
        {
            get;
            set;
        }

        public decimal BracketValue20
        {
            get;
            set;
        }

        public decimal BracketValue21
        {
            get;
            set;
        }

        public decimal BracketValue22
        {
            get;
            set;
        }

        public decimal BracketValue23
        {
            get;
            set;
        }

        public decimal BracketValue24
        {
            get;
            set;
        }

        public decimal BracketValue25
        {
            get;
            set;
        }

        public decimal BracketValue26
        {
            get;
            set;
        }

        public decimal BracketValue27
        {
            get;
            set;
        }

        public decimal BracketValue28
        {
            get;
            set;
        }

        public decimal BracketValue29
        {
            get;
            set;
        }

        public decimal BracketValue30
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enable; otherwise, <c>false</c>.</value>
        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }
            // Unlike the notifying setters in ItemModel, this setter has no equality check, so
            // assigning the current value again still raises a notification for IsEnable.
            set
            {
                _isEnable = value;
                base.NotifyPropertyChanged("IsEnable");
            }
        }

        /// <summary>
        /// IsExemptTax is a plain auto-property, so changing it raises no notification, unlike
        /// IsEnable.
        /// </summary>
        public bool IsExemptTax { get; set; }

        #endregion
    }
}
