/*
 * Outcome of a tender entry, numbered None 0 through Spend 4.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TenderEntryPayType
    {
        None,
        Paid,
        Partial,
        Error,
        Spend,
    }
}
