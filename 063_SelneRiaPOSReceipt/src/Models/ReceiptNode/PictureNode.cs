/*
 * Describes an image. The file name, size and top and left offsets come from child elements, an
 * ALIGN child gives the horizontal alignment, and the file name gets extra cleanup.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using Builders;
    using Framework.Models.ReceiptNode;
    using Framework.ReceiptNode;
    using Helpers;
    using System.Web;
    using System.Xml;
    using System.Xml.Serialization;

    internal class PictureNode : GraphicalNode, IMarginSupported
    {
        public const string NODETYPE = "PICTURE";

        public PictureNode(XmlNode source)
            : base(source)
        {
        }

        public PictureNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        public override string NodeType => NODETYPE;

        [XmlElement("FILENAME")]
        public string FileName { get; set; }

        [XmlElement("WIDTH")]
        public double Width { get; set; }

        [XmlElement("HEIGHT")]
        public double Height { get; set; }

        [XmlElement("TOP")]
        public double? Top { get; set; }

        [XmlElement("LEFT")]
        public double? Left { get; set; }

        public Alignment Alignment { get; set; }

        public double? Bottom { get; private set; }

        public double? Right { get; private set; }

        protected override void OnProcessChildNode(INode childNode)
        {
            if (childNode.NodeType == "ALIGN")
            {
                // Only the exact values PTR_BM_LEFT, PTR_BM_CENTER and PTR_BM_RIGHT are
                // recognised. Anything else, including a value with surrounding whitespace, leaves
                // Alignment unchanged.
                switch (childNode.Source.InnerText)
                {
                    case "PTR_BM_LEFT":
                        Alignment = Alignment.Left;
                        break;

                    case "PTR_BM_CENTER":
                        Alignment = Alignment.Center;
                        break;

                    case "PTR_BM_RIGHT":
                        Alignment = Alignment.Right;
                        break;
                }
            }

            if (childNode.NodeType == "FILENAME")
            {
                // The cleanup removes every double quote, collapses doubled backslashes and then
                // HTML-decodes the result, so the quoted text "C:\\img\\logo.bmp" becomes
                // C:\img\logo.bmp.
                FileName = HttpUtility.HtmlDecode(childNode.Source.InnerText.Replace("\"", "").Replace(@"\\", @"\"));
            }

            // The base mapping still runs for every child, ALIGN and FILENAME included.
            base.OnProcessChildNode(childNode);
        }
    }
}
