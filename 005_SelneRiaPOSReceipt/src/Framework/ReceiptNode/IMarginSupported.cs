/*
 * Each of the four margins is a nullable double, so a node can leave any side without a value.
 */
namespace SelneRia.POS.Receipt.Framework.ReceiptNode
{
    public interface IMarginSupported
    {
        double? Top
        {
            get;
        }

        double? Bottom
        {
            get;
        }

        double? Left
        {
            get;
        }

        double? Right
        {
            get;
        }
    }
}
