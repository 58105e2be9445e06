/*
 * Store and Other share 0, Reorder is 2, and RMS aliases Rms at 9.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum OrderSourceType
    {
        Store = 0,
        StockTake = 1,
        Rms = 9,
        Other = Store,
        RMS = Rms,
        Reorder = 2,
    }
}
