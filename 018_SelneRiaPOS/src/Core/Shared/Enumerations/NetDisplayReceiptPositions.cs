/*
 * Receipt placement on the net display: Left 0, Top 1, Right 2, Bottom 3.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum NetDisplayReceiptPositions 
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
