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
    }
}
