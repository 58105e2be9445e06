/*
 * Cacheable data row for one tax amount in a transaction: store, tax, transaction and entry IDs,
 * the tax and taxable amounts, and two loaded objects, keyed by ID.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class TaxEntryModel : CacheableModelBase, ITaxEntry
    {
        public int StoreID { get; set; }
        [Key]
        public int ID { get; set; }
        public int TaxID { get; set; }
        public int TransactionNumber { get; set; }
        public decimal Tax { get; set; }
        public decimal TaxableAmount { get; set; }
        public int TransactionEntryID { get; set; }
        /// <summary>
        /// Typed IPurchaseHistoryEntry despite its Model suffix.
        /// </summary>
        public IPurchaseHistoryEntry PurchaseHistoryEntryModel { get; set; }
        public ISalesTax SalesTax { get; set; }
    }
}
