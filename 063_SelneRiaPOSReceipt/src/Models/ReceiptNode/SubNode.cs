/*
 * Models a SUB element: a named container whose child nodes are handled by ParentNodeBase, with
 * its name read from the XML.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using System.Xml;
    using System.Xml.Serialization;

    using SelneRia.POS.Receipt.Builders;
    using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;

    internal class SubNode : ParentNodeBase
    {
        #region Constants and Fields

        public const string NODETYPE = "SUB";

        #endregion

        #region Constructors and Destructors

        public SubNode(XmlNode source)
            : base(source)
        {
        }

        public SubNode(XmlNode source, XMLReceiptBuilder builder)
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

        /// <summary>
        /// The attribute name is capitalised here, unlike the lowercase name attribute on SET, and
        /// XML attribute names are case-sensitive.
        /// </summary>
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        #endregion
    }
}
