/*
 * No limit is 0; FixedAmount and Percentage alias the codes 1 and 2.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum UserOverShortLimitType
    {
        NoLimit = 0,
        LimitAmount = 1,
        LimitPercentage = 2,
        FixedAmount = LimitAmount,
        Percentage = LimitPercentage
    }
}
