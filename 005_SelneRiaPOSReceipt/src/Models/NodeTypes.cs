using SelneRia.POS.Receipt.Models.ReceiptNode;

namespace SelneRia.POS.Receipt.Models
{
    /// <summary>
    /// The element names of the receipt nodes, as INode.NodeType gives them.
    /// </summary>
    public static class NodeTypes
    {
        public const string TEXT = TextNode.NODETYPE;
        public const string PICTURE = PictureNode.NODETYPE;
        public const string BARCODE = BarCodeNode.NODETYPE;
        public const string PARAGRAPH = ParagraphNode.NODETYPE;
        public const string TABLE = TableNode.NODETYPE;
    }
}
