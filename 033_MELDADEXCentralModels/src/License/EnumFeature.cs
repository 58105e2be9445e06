/*
 * Internal license feature codes 1 to 3; the value 0 names no feature.
 */
namespace MELDADEX.Central.Models.License
{
    enum EnumFeature
    {
        WebOrders = 1,
        HQSupported = 2,
        AllowPlugIns = 3
    }
}
