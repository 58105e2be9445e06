using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Helpers;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Represents root node of receipt.
    /// </summary>
    public class RootNode : ParentNodeBase
    {
        /// <summary>
        /// Node type definition.
        /// </summary>
        public const string NODETYPE = "XML";

        /// <summary>
        /// Font collection.
        /// </summary>
        private List<FontNode> fontNodes = null;

        /// <summary>
        /// Sub collection.
        /// </summary>
        private List<SubNode> subNodes = null;

        /// <summary>
        /// The defaults on these fields are field initializers, which run before the base
        /// constructor parses the source. Moving them into a constructor body would overwrite the
        /// values just parsed.
        /// </summary>
        private List<DocumentNode> documents = null;

        /// <summary>
        /// Backing field for PaperWidth attribute.
        /// </summary>
        private double paperWidth = 8.5;

        /// <summary>
        /// Backing field for PaperHeight attribute.
        /// </summary>
        private double paperHeight = 11;

        /// <summary>
        /// Backing field for ReceiptCount.
        /// </summary>
        private int receiptCount = 1;

        /// <summary>
        /// Initializes a new instance of RootNode.
        /// </summary>
        /// <param name="source">Source node in xml format.</param>
        public RootNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of RootNode.
        /// </summary>
        /// <param name="source">Source node in xml format.</param>
        /// <param name="builder">Xml receipt builder associated.</param>
        public RootNode(XmlNode source, Builders.XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets node type.
        /// </summary>
        public override string NodeType
        {
            get
            {
                return NODETYPE;
            }
        }

        /// <summary>
        /// Gets sub node collection.
        /// </summary>
        [XmlElement(ElementName = "SUB")]
        public List<SubNode> SubNodes
        {
            get
            {
                // Created on first read so that base child handling can append DOCUMENT, FONT and
                // SUB nodes through the getter. The getter never returns null.
                if (this.subNodes == null)
                    this.subNodes = new List<SubNode>();

                return this.subNodes;
            }
        }

        /// <summary>
        /// Gets font node collection.
        /// </summary>
        [XmlElement(ElementName = "FONT")]
        public List<FontNode> FontNodes
        {
            get
            {
                if (this.fontNodes == null)
                    this.fontNodes = new List<FontNode>();

                return this.fontNodes;
            }
        }

        /// <summary>
        /// Gets document collection.
        /// </summary>
        [XmlElement(ElementName = "DOCUMENT")]
        public List<DocumentNode> Documents
        {
            get
            {
                if (this.documents == null)
                    this.documents = new List<DocumentNode>();

                return this.documents;
            }
        }

        /// <summary>
        /// Gets or sets margin node.
        /// </summary>
        [XmlElement(ElementName = "MARGIN")]
        public MarginNode Margin { get; set; }

        /// <summary>
        /// Gets or sets Opos node.
        /// </summary>
        [XmlElement(ElementName = "OPOS")]
        public OposNode Opos { get; set; }

        /// <summary>
        /// Gets or sets the width of paper in inches.
        /// </summary>
        public double PaperWidth
        {
            get
            {
                return this.paperWidth;
            }
            set
            {
                if (this.paperWidth != value)
                {
                    this.paperWidth = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the height of paper in inches.
        /// </summary>
        public double PaperHeight
        {
            get
            {
                return this.paperHeight;
            }
            set
            {
                if (this.paperHeight != value)
                {
                    this.paperHeight = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets number of copies of receipt.
        /// </summary>
        public int ReceiptCount
        {
            get
            {
                return this.receiptCount;
            }
            set
            {
                if (this.receiptCount != value)
                {
                    this.receiptCount = value;
                }
            }
        }

        /// <summary>
        /// Called when processing child node.
        /// </summary>
        /// <param name="childNode">Child node.</param>
        protected override void OnProcessChildNode(INode childNode)
        {
            // SET children are matched by name. A value that does not convert, for example
            // ReceiptCount "abc", keeps the current value, so a default such as 1 copy survives.
            if (childNode.NodeType == "SET")
            {
                SetNode setNode = childNode as SetNode;

                switch (setNode.Name)
                {
                    case "ReceiptCount":
                        this.ReceiptCount = setNode.ContentValue.ToInt() ?? this.ReceiptCount;
                        break;

                    case "PaperWidth":
                        this.PaperWidth = setNode.ContentValue.ToDouble() ?? this.PaperWidth;
                        break;

                    case "PaperHeight":
                        this.PaperHeight = setNode.ContentValue.ToDouble() ?? this.PaperHeight;
                        break;
                }
            }

            // OPOS sets both paper dimensions, replacing any earlier SET of PaperWidth or
            // PaperHeight. A SET placed after OPOS in the document wins instead.
            if (childNode.NodeType == OposNode.NODETYPE)
            {
                OposNode oposNode = childNode as OposNode;

                // A missing or non-positive slip size falls back to a fixed size. SLIPWIDTH 0
                // gives 2.75 and SLIPHEIGHT 0 gives 11, whatever the earlier values were.
                this.PaperWidth = oposNode.SlipWidth > 0 ? oposNode.SlipWidth : 2.75;
                this.PaperHeight = oposNode.SlipHeight > 0 ? oposNode.SlipHeight : 11;
            }

            // Runs after the paper handling, so the base can also store the child in Opos or a
            // list and record it in Children.
            base.OnProcessChildNode(childNode);
        }
    }
}
