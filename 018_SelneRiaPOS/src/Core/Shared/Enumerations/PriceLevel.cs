/*
 * None 4 and NONE 5 are different values, PriceLevel1 to 3 are 6 to 8 rather than LevelA to C, and
 * Undifferentiated is 9.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum PriceLevel
        {
            Standard,
            LevelA,
            LevelB,
            LevelC,
            None,
            NONE,
            PriceLevel1,
            PriceLevel2,
            PriceLevel3,
            Normal = Standard,
            PriceLevelA = LevelA,
            PriceLevelB = LevelB,
            PriceLevelC = LevelC,
            Retail = Standard,
            Undifferentiated = 9,
        }
}
