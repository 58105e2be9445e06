/*
 * Marks a receipt node whose font setting can be read and replaced.
 */
namespace SelneRia.POS.Receipt.Framework.Models.ReceiptNode
{
    public interface IFontCustomable : INode
    {
        string Font
        {
            get;
            set;
        }
    }
}
