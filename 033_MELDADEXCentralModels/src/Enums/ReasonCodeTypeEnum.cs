/*
 * Five reason code categories fixed at 0 to 4.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum ReasonCodeTypeEnum
    {
        General = 0,
        Adjustment = 1,
        Hold  = 2,
        Reversal = 3,
        Unapply = 4,
    }
}
