/*
 * License states numbered implicitly 0, 1 and 2 in declaration order.
 */
namespace SelneRia.POS.Models.Transaction.License
{
    enum LicenceStatus
    {
        Registered,
        Expired,
        Unregistered
    }
}
