using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;

namespace SelneRia.POS.Receipt.Framework.Printer
{
    /// <summary>
    /// The overloads add a gift flag and a duplicate flag. What the shorter forms assume is up to
    /// implementers.
    /// </summary>
    public interface IReceiptPrinter
    {
        void Print(INode root);
        void Print(INode root,bool isGift);
        void Print(INode root, bool isGift, bool printDuplicate);
    }
}
