/*
 * Tax system kinds numbered 1 to 19; the aliases declared after VatAdded reuse only 1 and 2.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TaxSystem
    {
        TaxExclusive = 1,
        VAT = 2,
        Inclusive,
        Exclusive,
        UsTax,
        EuropeTax,
        Add,
        B,
        CanadianHST,
        ExcludedFromItemPrice,
        FlatSalesTax,
        Retail,
        SalesTaxEmbedded,
        Simple,
        Tax,
        TotalLevelTaxSystem,
        VatAdded,
        SalesTax = TaxExclusive,
        TaxAdded = TaxExclusive,
        TaxIncluded = VAT,
        TaxInclusive = VAT,
        Vat = VAT,
        VatTax = VAT,
        /// <summary>
        /// VatAdded counts up to 17, so this explicit 18 continues the run without a gap and
        /// InclusiveForSingleItem becomes 19.
        /// </summary>
        ExclusiveForSalesReceipt = 18,
        InclusiveForSingleItem,
    }
}
