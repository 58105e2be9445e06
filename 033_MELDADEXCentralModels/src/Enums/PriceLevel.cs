/*
 * Standard level is 0, and levels A to C are 1 to 3.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum PriceLevel
    {
        Standard = 0,
        LevelA = 1,
        LevelB = 2,
        LevelC = 3,
    }
}
