/*
 * Template row whose trimmed inner text passes through the template builder's ProcessStringValue,
 * and the result is stored in both Content and ContentValue. The builder must be an
 * XMLTemplateBuilder for this text step to work.
 */
using System.Xml;
using SelneRia.POS.Device.NewReceiptPrinter.Builders;
using SelneRia.POS.Receipt.Models.ReceiptNode;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptNode
{
    public class TemplateRowNode : RowNode
    {
        public TemplateRowNode(XmlNode source)
            : base(source)
        {
        }

        public TemplateRowNode()
            : base(null)
        {
        }

        public TemplateRowNode(XmlNode source, XMLTemplateBuilder builder)
            :base(source, builder)
        { }

        protected override void OnProcessText(XmlNode source)
        {
            var templateBuilder = Builder as XMLTemplateBuilder;
            Content = templateBuilder.ProcessStringValue(source.InnerText.Trim());
            ContentValue = Content;
        }
    }
}
