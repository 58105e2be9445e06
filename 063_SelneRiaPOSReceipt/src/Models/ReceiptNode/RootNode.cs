/*
 * Root of a parsed receipt, with the tag XML. It collects SUB, FONT and DOCUMENT children into
 * lists, holds the MARGIN and OPOS nodes, and tracks paper width, paper height and receipt count.
 * Those three values start at 8.5, 11 and 1. SET children and an OPOS child change them while
 * children are parsed in document order, so a later child overrides an earlier one.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.Models.ReceiptNode;
    using SelneRia.POS.Receipt.Helpers;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    internal class RootNode : ParentNodeBase
    {
        public const string NODETYPE = "XML";
        private List<FontNode> fontNodes = null;
        private List<SubNode> subNodes = null;
        private List<DocumentNode> documents = null;
        /// <summary>
        /// Field initializers run before the base constructor, so these defaults are already in
        /// place when parsing reaches OnProcessChildNode.
        /// </summary>
        private double paperWidth = 8.5;
        private double paperHeight = 11;
        private int receiptCount = 1;

        public RootNode(XmlNode source)
            : base(source)
        {
        }

        public RootNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlElement("SUB")]
        public List<SubNode> SubNodes
        {
            get
            {
                // The lists are created on first read so that the base list mapping can append to
                // them.
                if (subNodes == null)
                {
                    subNodes = new List<SubNode>();
                }

                return subNodes;
            }
        }

        [XmlElement("FONT")]
        public List<FontNode> FontNodes
        {
            get
            {
                if (fontNodes == null)
                {
                    fontNodes = new List<FontNode>();
                }

                return fontNodes;
            }
        }

        [XmlElement("DOCUMENT")]
        public List<DocumentNode> Documents
        {
            get
            {
                if (documents == null)
                {
                    documents = new List<DocumentNode>();
                }

                return documents;
            }
        }

        [XmlElement("MARGIN")]
        public MarginNode Margin { get; set; }

        [XmlElement("OPOS")]
        public OposNode Opos { get; set; }

        public double PaperWidth
        {
            get { return this.paperWidth; }
            set
            {
                if (paperWidth != value)
                {
                    this.paperWidth = value;
                }
            }
        }

        public double PaperHeight
        {
            get { return this.paperHeight; }
            set
            {
                if (paperHeight != value)
                {
                    this.paperHeight = value;
                }
            }
        }

        public int ReceiptCount
        {
            get { return this.receiptCount; }
            set
            {
                if (this.receiptCount != value)
                {
                    this.receiptCount = value;
                }
            }
        }

        protected override void OnProcessChildNode(INode childNode)
        {
            if (childNode.NodeType == "SET")
            {
                SetNode setNode = childNode as SetNode;
                // The SET name selects the setting and its content is parsed. When the parser
                // returns null the current value is kept, so "3.15" for PaperWidth gives 3.15.
                // Names not listed here change nothing in this switch.
                switch (setNode.Name)
                {
                    case "ReceiptCount":
                        this.ReceiptCount = DataParser.ToInt(setNode.ContentValue) ?? this.ReceiptCount;
                        break;

                    case "PaperWidth":
                        this.PaperWidth = DataParser.ToDouble(setNode.ContentValue) ?? this.PaperWidth;
                        break;

                    case "PaperHeight":
                        this.PaperHeight = DataParser.ToDouble(setNode.ContentValue) ?? this.PaperHeight;
                        break;
                }

            }

            if (childNode.NodeType == OposNode.NODETYPE)
            {
                OposNode opos = childNode as OposNode;
                // Slip sizes of zero or less fall back to 2.75 wide and 11 high. So an OPOS with
                // SlipWidth 0 sets PaperWidth to 2.75, not back to 8.5, and replaces any earlier
                // SET value.
                this.PaperWidth = opos.SlipWidth > 0 ? opos.SlipWidth : 2.75;
                this.PaperHeight = opos.SlipHeight > 0 ? opos.SlipHeight : 11;
            }
            // The base handling maps the child onto SubNodes, FontNodes, Documents, Margin or Opos
            // where it matches, and adds it to Children.
            base.OnProcessChildNode(childNode);
        }
    }
}
