/*
 * None 0, OpenAmount 1, CloseAmount 2; the Open, OPEN, Close and CLOSE names only alias these.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum OpenCloseAmountTenderType
    {
        None,
        OpenAmount,
        CloseAmount,
        CLOSE = CloseAmount,
        Close = CloseAmount,
        OPEN = OpenAmount,
        Open = OpenAmount
    }
}
