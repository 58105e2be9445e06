/*
 * Extends SupplierCostModel with the fields the purchase tab lists for one supplier cost. These
 * are the supplier, currency and unit of measure, each by code and id, the unit and local cost,
 * the exchange rate, the minimum quantity, and optional start and end dates.
 */
using System.Collections.Generic;
using System;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A supplier's cost of an item as the purchase tab lists it.
    /// </summary>
    public class SupplierCostViewModel : MELDADEX.Central.Models.SupplierCostModel
    {
        public string CurrencyCode { get; set; }
        public int CurrencyID { get; set; }
        public DateTime? EndingDate { get; set; }
        public double? ExchangeRate { get; set; }
        public int ItemID { get; set; }
        public double MinQuantity { get; set; }
        public DateTime? StartingDate { get; set; }
        public string SupplierCode { get; set; }
        public int SupplierID { get; set; }
        public decimal UnitCost { get; set; }
        public string UOMCode { get; set; }
        public int UOMID { get; set; }
        public decimal LocalCost { get; set; }
        /// <summary>
        /// A function rather than a list, so the store ids are produced each time it is called. It
        /// is null until something assigns it.
        /// </summary>
        public Func<IEnumerable<int>> Stores { get; set; }
    }
}
