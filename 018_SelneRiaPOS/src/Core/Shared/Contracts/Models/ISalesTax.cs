/*
 * Declares a cacheable sales tax rule with change notification. A rule carries a fixed amount, a
 * float percentage, an item minimum and maximum, and flags for previous-tax inclusion, partial
 * dollars, applying over the minimum, being enabled and being exempt. It also holds a bracket
 * table of 31 Bracket values, Bracket00 to Bracket30, and 30 BracketValue values, BracketValue01
 * to BracketValue30.
 */
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the ISalesTax entity.
    /// </summary>
    [InterfaceMetadata("ISalesTax", "ISalesTax", "40f2d87a-3e6d-4329-8913-d17bbf26115b", true, false, "Model")]
    public interface ISalesTax : ICacheableModel, IModel, INotifyPropertyChanged
    {
        /// <summary>
        ///SalesTax property FixedAmount
        /// </summary>
        decimal FixedAmount { get; set; }
        /// <summary>
        /// HQID is a second integer identifier beside ID; nothing in this contract ties the two
        /// together.
        /// </summary>
        int HQID { get; set; }
        /// <summary>
        ///SalesTax property ID
        /// </summary>
        int ID { get; set; }
        /// <summary>
        ///SalesTax property Description
        /// </summary>
        string Description { get; set; }
        /// <summary>
        ///SalesTax property Percentage
        /// </summary>
        float Percentage { get; set; }
        /// <summary>
        ///SalesTax property ItemMaximum
        /// </summary>
        decimal ItemMaximum { get; set; }
        /// <summary>
        ///SalesTax property IncludePreviousTax
        /// </summary>
        bool IncludePreviousTax { get; set; }
        /// <summary>
        ///SalesTax property UsePartialDollar
        /// </summary>
        bool UsePartialDollar { get; set; }
        /// <summary>
        /// Bracket01 to Bracket30 share their suffix with BracketValue01 to BracketValue30, but
        /// Bracket00 has no BracketValue with the same suffix, so a loop that pairs entries by
        /// suffix finds no partner for it.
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
        /// <summary>
        /// This set starts at 01 rather than 00, so walking both sets by one zero-based index puts
        /// them one apart: index 0 reads Bracket00 here but BracketValue01, and index 29 reads
        /// Bracket29 but BracketValue30.
        /// </summary>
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
        string Code { get; set; }
        /// <summary>
        /// ItemMinimum, ItemMaximum and FixedAmount are decimal while Percentage is a float, and C#
        /// has no implicit conversion between float and decimal, so arithmetic that mixes the
        /// percentage with these amounts needs an explicit cast.
        /// </summary>
        decimal ItemMinimum { get; set; }
        bool ApplyOverMinimum { get; set; }
        /// <summary>
        /// IsEnable and IsExemptTax are separate flags, and this contract enforces no rule between
        /// them, so a rule can be both enabled and exempt.
        /// </summary>
        bool IsEnable { get; set; }
        bool IsExemptTax { get; set; }
    }
}
