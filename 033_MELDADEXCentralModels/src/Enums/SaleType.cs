/*
 * After the explicit 2, DateRange becomes 3 and ItemSales 4; NeverOnSale, Period and Schedule
 * alias 0 to 2.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum SaleType
    {
        NoSale = 0,
        OnSaleAccordingToStartEndDates = 1,
        OnSaleAccordingToRevolvingSchedule = 2,
        DateRange,
        ItemSales,
        NeverOnSale = NoSale,
        Period = OnSaleAccordingToStartEndDates,
        Schedule = OnSaleAccordingToRevolvingSchedule,
    }
}
