/*
 * Entities that carry captions: Customer 0, Item 1, Supplier 2.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum CaptionEntity
    {
        Customer,
        Item,
        Supplier,
    }
}
