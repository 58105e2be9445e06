/*
 * Defines four rounding choices; the later names are aliases with the same underlying values, so
 * DoNotRound, NoRounding and None compare equal, and ToString may return any of them.
 */
namespace MELDADEX.Central.Manager.UiControllers
{
    public enum RoundingType
    {
        DoNotRound,
        RoundNearest,
        RoundUp,
        RoundDown,
        // The formula dialog's names for the same four choices, by their place in its list.
        NoRounding = DoNotRound,
        SalesPriceRounding = RoundNearest,
        PurchasePrice = RoundUp,
        CostPriceRounding = RoundDown,
        // The worksheet card's names, by the same places: none, to the penny, nickel, dime.
        None = DoNotRound,
        Penny = RoundNearest,
        NearestNikel = RoundUp,
        NearestDime = RoundDown
    }
}
