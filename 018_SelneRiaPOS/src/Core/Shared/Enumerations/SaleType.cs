/*
 * Lists sale modes in which Date and EffectivePeriod alias value 1 and Schedule aliases 2, so
 * those names compare equal.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum SaleType
    {
        NoSale = 0,
        OnSaleAccordingToStartEndDates = 1,
        OnSaleAccordingToRevolvingSchedule = 2,
        Date = OnSaleAccordingToStartEndDates,
        EffectivePeriod = OnSaleAccordingToStartEndDates,
        Schedule = OnSaleAccordingToRevolvingSchedule
    }
}
