/*
 * Which dimensions are equal, with None at -1 and OnlyOne at 4.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum enumEqualDimensionMode
    {
        None = -1,
        OneTwoThreeEqual = 0,
        OneTwoEqual = 1,
        OneThreeEqual =2,
        TwoThreeEqual = 3,
        OnlyOne = 4
    }
}
