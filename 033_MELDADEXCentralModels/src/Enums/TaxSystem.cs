/*
 * Values start at 1, so default 0 is neither system; Sales and ValueAdded are aliases.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum TaxSystem
    {
        TaxExclusive = 1,
        VAT = 2,
        ValueAdded = VAT,
        Sales = TaxExclusive,
    }
}
