/*
 * History periods start at 1, so the default value 0 matches none of them.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum SalesHistoryViewType
    {
        ThisWeek = 1,
        LastWeek = 2,
        ThisMonth = 3,
        LastMonth = 4,
        ThisYear = 5,
        LastYear = 6
    }
}
