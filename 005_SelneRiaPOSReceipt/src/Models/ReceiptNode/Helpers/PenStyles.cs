/*
 * Line drawing styles numbered 0 to 6, from psSolid to psInsideSolid.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode.Helpers
{
    public enum PenStyles : int
    {
        psSolid,
        psDash,
        psDot,
        psDashDot,
        psDashDotDot,
        psTransparent,
        psInsideSolid
    }
}
