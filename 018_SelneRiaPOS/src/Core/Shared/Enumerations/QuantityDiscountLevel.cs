/*
 * Four quantity discount levels, Level1 to Level4 as 0 to 3.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum QuantityDiscountLevel
    {
        Level1,
        Level2,
        Level3,
        Level4,
    }
}
