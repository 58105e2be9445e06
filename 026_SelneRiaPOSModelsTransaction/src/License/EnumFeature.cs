/*
 * Licensed features with explicit values starting at 1.
 */
namespace SelneRia.POS.Models.Transaction.License
{
    enum EnumFeature
    {
        WebOrders = 1,
        HQSupported = 2,
        AllowPlugIns = 3,
    }
}
