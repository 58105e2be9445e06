/*
 * Models one tax line on a transaction: the store, the tax ID, the taxable base and the tax
 * amount, and the transaction entry it belongs to. It also holds object references to the matching
 * purchase history entry and sales tax definition.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITaxEntry",
        "ITaxEntry",
        "93b7d6e4-d100-4c0d-9bb8-3a77063c41eb",
        true,
        false,
        "Model")]
    public interface ITaxEntry : ICacheableModel
    {
        int StoreID { get; set; }
        int ID { get; set; }
        int TaxID { get; set; }
        int TransactionNumber { get; set; }
        /// <summary>
        /// Tax and TaxableAmount are decimal, so money values stay in base 10 and avoid binary
        /// floating-point rounding.
        /// </summary>
        decimal Tax { get; set; }
        decimal TaxableAmount { get; set; }
        int TransactionEntryID { get; set; }
        IPurchaseHistoryEntry PurchaseHistoryEntryModel { get; set; }
        ISalesTax SalesTax { get; set; }

    }
}
