/*
 * A table row whose text is first run through the template builder's ProcessStringValue and then
 * split into cells.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using System.Xml;

    using SelneRia.POS.Receipt.Builders;

    internal class TemplateRowNode : RowNode
    {
        public TemplateRowNode(XmlNode source)
            : base(source)
        {
        }

        public TemplateRowNode()
            : this(null)
        {
        }

        public TemplateRowNode(XmlNode source, XMLTemplateBuilderPrinter builder)
            : base(source, builder)
        {
        }

        protected override void OnProcessText(XmlNode source)
        {
            // Requires an XMLTemplateBuilderPrinter builder; with any other builder the as-cast
            // gives null and the next line throws. Trim() here removes all whitespace, not just
            // spaces.
            var builder = this.Builder as XMLTemplateBuilderPrinter;
            Content = builder.ProcessStringValue(source.InnerText.Trim());
            ContentValue = Content;
        }
    }
}
