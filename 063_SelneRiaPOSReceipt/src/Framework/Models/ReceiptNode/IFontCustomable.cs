namespace SelneRia.POS.Receipt.Framework.Models.ReceiptNode
{
    /// <summary>
    /// A node whose font is set by name. The interface puts no rule on the string's format.
    /// </summary>
    public interface IFontCustomable : INode
    {
        string Font
        {
            get;
            set;
        }
    }
}
