/*
 * Lists statistics periods numbered implicitly, from Today as 0 to Month12 as 11; inserting a
 * member shifts every later value.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum StatsPeriod
    {
        Today,
        Day,
        ThisWeek,
        Week,
        ThisMonth,
        Month,
        Month3,
        ThisQuarter,
        Month6,
        ThisSixMonth,
        ThisYear,
        Month12
    }
}
