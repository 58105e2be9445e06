/*
 * Order kinds from WorkOrder 2 to Hold 6; no member is 0 or 1.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum OrderType
    {
        WorkOrder = 2,
        Quote,
        BackOrder,
        Layaway,
        Hold,
    }
}
