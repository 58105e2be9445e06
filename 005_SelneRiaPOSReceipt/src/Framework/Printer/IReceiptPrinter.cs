/*
 * Printer contract with a name, open and close calls, and printing of a node tree with optional
 * gift and duplicate flags.
 */
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;

namespace SelneRia.POS.Receipt.Framework.Printer
{
    public interface IReceiptPrinter
    {
        string PrinterName
        {
            get;
        }
        void Print(INode root);
        void Print(INode root, bool isGift);
        void Print(INode root, bool isGift,bool printDuplicate);
        void Open();
        void Close();
    }
}
