/*
 * Single-method contract for anything that prints a receipt.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Framework.Renderer
{
    public interface IReceiptRenderer
    {
        void Print();
    }
}
