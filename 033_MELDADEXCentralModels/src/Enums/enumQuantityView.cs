/*
 * Quantity views 0 to 7; QtyOnHand and OHonHand alias OnHand, OHonOrd aliases OnOrder, and OHonPar
 * is 7.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum enumQuantityView
    {
        OnHand = 0,
        Committed = 1,
        Available = 2,
        OnOrder = 3,
        TransferOut = 4,
        QtyOnHand = OnHand,
        Available_Committed = 5,
        OnHand_Committed = 6,
        OHonHand = OnHand,
        OHonOrd = OnOrder,
        OHonPar = 7,
    }
}
