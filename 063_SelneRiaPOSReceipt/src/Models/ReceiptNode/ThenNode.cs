/*
 * A THEN container node, marked as IProceduralNode, that holds its children through ParentNodeBase
 * and whose written form is just the text of those children.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using System.Xml;

    using SelneRia.POS.Receipt.Builders;
    using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
    using SelneRia.POS.Receipt.Framework.ReceiptNode;

    internal class ThenNode : ParentNodeBase, IProceduralNode
    {
        #region Constants and Fields

        public const string NODETYPE = "THEN";

        #endregion

        #region Constructors and Destructors

        public ThenNode(XmlNode source)
            : base(source)
        {
        }

        public ThenNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        #endregion

        #region Public Properties

        public override string NodeType
        {
            get
            {
                return NODETYPE;
            }
        }
        #endregion

        public string Name { get; set; }

        #region Methods

        protected override string OnGetXml()
        {
            // No THEN tags are written around the children, so when the node is written out its
            // content appears inline in its parent's output.
            return this.GetChildrenString();
        }

        #endregion
    }
}
