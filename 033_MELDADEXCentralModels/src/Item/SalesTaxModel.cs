/*
 * Sales tax record keyed by ID, plus a small PartialTaxTable type that pairs an upper bracket with
 * a tax amount. The tax record stores a fixed amount, a percentage, item minimum and maximum
 * limits, flags, 31 Bracket values (00 to 30) and 30 BracketValue values (01 to 30). A public list
 * field of PartialTaxTable entries sits beside these properties, but nothing in this class fills
 * it from the brackets. Both interface members are explicit, and IsPrimaryEntity is always true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Interface;

namespace MELDADEX.Central.Models.Item
{
    /// <summary>
    /// Mutable pair of decimals. The constructor requires both values, and neither it nor the
    /// setters check range or order, so a negative or decreasing bracket is stored as given.
    /// </summary>
    public class PartialTaxTable
    {
        private decimal _UpperBracket;
        private decimal _SalesTax;

        /// <summary>
        /// There is no parameterless constructor, so serializers or binders that require one cannot
        /// create this type unaided.
        /// </summary>
        public PartialTaxTable(decimal upperBracket, decimal salesTax)
        {
            _UpperBracket = upperBracket;
            _SalesTax = salesTax;
        }

        public decimal UpperBracket
        {
            get { return _UpperBracket; }
            set { _UpperBracket = value; }
        }

        public decimal SalesTax
        {
            get { return _SalesTax; }
            set { _SalesTax = value; }
        }
    }

    public class SalesTaxModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        /// <summary>
        /// Public field, not a property, and not initialized here, so it is null until a caller
        /// assigns a list. Reflection over properties and property-based binding skip it.
        /// </summary>
        public List<PartialTaxTable> _partialTaxTable;

        public decimal FixedAmount { get; set; }
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Percentage is double while the amounts and brackets are decimal, so combining them needs
        /// an explicit conversion.
        /// </summary>
        public double Percentage { get; set; }
        public bool UsePartialDollar { get; set; }
        public decimal ItemMaximum { get; set; }
        public bool IncludePreviousTax { get; set; }
        /// <summary>
        /// Bracket00 to Bracket10 come before Code and the minimum settings, and Bracket11 to
        /// Bracket30 follow them; the split does not change how the properties behave.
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
        public string Code { get; set; }
        public decimal ItemMinimum { get; set; }
        public bool ApplyOverMinimum { get; set; }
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
        /// <summary>
        /// Numbering starts at 01, so BracketValue01 lines up by number with Bracket01 and
        /// Bracket00 is left unpaired.
        /// </summary>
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

        public bool IsEnable { get; set; }
        bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity
        {
            get { return true; }
        }

        Func<IEnumerable<int>> IEntityStoreGroupAssociatedStores.Stores { get; set; }
        public int TaxRateID { get; set; }

        /// <summary>
        /// The names of the grid columns that show this model.
        /// </summary>
        public static class Property
        {
            /// <summary>
            /// Ten columns are named, and each value must match its property name; the bracket,
            /// IsEnable and TaxRateID properties have no constant.
            /// </summary>
            public const string ID = "ID";
            public const string Code = "Code";
            public const string Description = "Description";
            public const string FixedAmount = "FixedAmount";
            public const string Percentage = "Percentage";
            public const string UsePartialDollar = "UsePartialDollar";
            public const string ItemMaximum = "ItemMaximum";
            public const string IncludePreviousTax = "IncludePreviousTax";
            public const string ItemMinimum = "ItemMinimum";
            public const string ApplyOverMinimum = "ApplyOverMinimum";
        }
    }
}
