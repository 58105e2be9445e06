using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Framework.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Web;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    /// <summary>
    /// Represents a picture node.
    /// </summary>
    public class PictureNode : GraphicalNode, IMarginSupported
    {
        /// <summary>
        /// Defines node type.
        /// </summary>
        public const string NODETYPE = "PICTURE";

        /// <summary>
        /// Initializes a new instance of PictureNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        public PictureNode(XmlNode source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of PictureNode.
        /// </summary>
        /// <param name="source">Source node.</param>
        /// <param name="builder">Xml receipt builder.</param>
        public PictureNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder)
        { }

        /// <summary>
        /// Gets node type definition.
        /// </summary>
        public override string NodeType
        {
            get { return NODETYPE; }
        }

        /// <summary>
        /// Gets or sets file name of picture.
        /// </summary>
        [XmlElement(ElementName = "FILENAME")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets width of picture.
        /// </summary>
        [XmlElement(ElementName = "WIDTH")]
        public double Width { get; set; }

        /// <summary>
        /// Gets or sets height of picture.
        /// </summary>
        [XmlElement(ElementName = "HEIGHT")]
        public double Height { get; set; }

        /// <summary>
        /// Gets or sets top margin.
        /// </summary>
        [XmlElement(ElementName = "TOP")]
        public double? Top { get; set; }

        /// <summary>
        /// Gets or sets left margin.
        /// </summary>
        [XmlElement(ElementName = "LEFT")]
        public double? Left { get; set; }

        /// <summary>
        /// Gets or sets horizontal alignment.
        /// </summary>
        public Alignment Alignment { get; set;}

        /// <summary>
        /// Gets bottom margin.
        /// </summary>
        public double? Bottom { get; private set; }

        /// <summary>
        /// Gets right margin.
        /// </summary>
        public double? Right { get; private set; }

        /// <summary>
        /// Called when processing child node.
        /// </summary>
        /// <param name="childNode">Child node.</param>
        protected override void OnProcessChildNode(INode childNode)
        {
            // Matching is exact and untrimmed. Any value other than PTR_BM_LEFT, PTR_BM_CENTER or
            // PTR_BM_RIGHT leaves the alignment unchanged.
            if(childNode.NodeType == "ALIGN")
            {
                switch(childNode.Source.InnerText)
                {
                    case "PTR_BM_LEFT":
                        this.Alignment = Alignment.Left;
                        break;
                   case "PTR_BM_CENTER":
                        this.Alignment = Alignment.Center;
                        break;
                   case "PTR_BM_RIGHT":
                        this.Alignment = Alignment.Right;
                        break;
                }
            }
            if (childNode.NodeType == "FILENAME")
            {
                // Quotes are removed, doubled backslashes collapse to one, and HTML entities are
                // decoded in that order. For example, "C:\\logo.bmp" in quotes becomes
                // C:\logo.bmp.
                this.FileName = HttpUtility.HtmlDecode(childNode.Source.InnerText.Replace("\"", "").Replace("\\\\","\\"));
            }

            base.OnProcessChildNode(childNode);
        }

    }
}
