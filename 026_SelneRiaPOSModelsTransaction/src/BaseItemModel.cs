/*
 * Carries the item data a sale line needs: lookup code, description, price and cost, stock
 * quantities, category and department names and codes, and flags for inactive, voucher and
 * unsellable items. It is a plain property bag; nothing here computes or checks any of these
 * values.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class BaseItemModel : CacheableModelBase, IBaseItem
    {
        public string ItemLookupCode { get; set; }
        [Key]
        public int ID { get; set; }
        public string SubID { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public double Quantity { get; set; }
        public double AvailableQuantity { get; set; }
        public double QuantityCommitted { get; set; }
        public ItemType ItemType { get; set; }
        public string CategoryName { get; set; }
        public string CategoryCode { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentCode { get; set; }
        public decimal Cost { get; set; }
        public bool Inactive { get; set; }
        public string Alias { get; set; }
        public int TenderID { get; set; }
        public bool IsGlobalvoucher { get; set; }
        /// <summary>
        /// Nullable, so an unknown value stays distinct from false.
        /// </summary>
        public bool? ItemCannotBeSold { get; set; }
        public string PictureName { get; set; }
    }
}
