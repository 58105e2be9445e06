/*
 * Holds one print job's receipt data and target printer, and derives the printed output as a lazy
 * chain. First the printer supplies the template for the receipt data's transaction type.
 * XMLTemplateBuilder then fills that template to produce the final XML, and XMLReceiptBuilder
 * parses that XML into a node tree. Each setter clears only the caches downstream of it, so
 * changing ReceiptData or Printer rebuilds template, XML and nodes on the next read. Printer and
 * ReceiptData must both be set before Template, FinalXMLReceipt or FinalReceiptNode is read.
 */
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Framework;
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Device.NewReceiptPrinter.Builders;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models
{
    public class PrintSession : UIBase
    {
        private string template;
        private IReceiptData receiptData;
        private Printer printer;
        private string finalXMLReceipt;
        private INode finalReceiptNode;        

        public bool IsGift { get; set; }

        public bool PrintDuplicate { get; set; }        

        public IReceiptData ReceiptData
        {
            get { return receiptData; }
            set
            {
                if (receiptData != value)
                {
                    receiptData = value;
                    template = null;
                    FinalXMLReceipt = string.Empty;
                }
            }
        }        

        public Printer Printer
        {
            get { return printer; }
            set
            {
                if (printer != value)
                {
                    printer = value;
                    template = null;
                    FinalXMLReceipt = string.Empty;
                }
            }
        }

        public string Template
        {
            get 
            {
                // An empty string from the printer is cached as it is, so a missing template is
                // not looked up again until ReceiptData or Printer changes.
                if (template == null)
                {
                    template = GetReceiptTemplateContent();
                }
                return template; 
            }
            set 
            {
                if (template != value)
                {
                    template = value;
                    FinalXMLReceipt = string.Empty;
                }
            }
        }

        public string FinalXMLReceipt
        {
            get
            {
                // Blank counts as not yet built, so while the template is empty,
                // GetFinalXMLReceipt runs again on every read.
                if (string.IsNullOrWhiteSpace(finalXMLReceipt))
                {
                    finalXMLReceipt = GetFinalXMLReceipt();
                }
                return finalXMLReceipt;
            }
            set
            {
                if (finalXMLReceipt != value)
                {
                    finalXMLReceipt = value;
                    finalReceiptNode = null;
                }
            }
        }

        public INode FinalReceiptNode
        {
            get
            {
                // Stays null while the final XML is empty; reading FinalXMLReceipt here can itself
                // trigger template loading and building.
                if (finalReceiptNode==null && !string.IsNullOrEmpty(FinalXMLReceipt))
                {
                    var builder = new XMLReceiptBuilder();
                    finalReceiptNode = builder.SerializeDocument(FinalXMLReceipt);
                }
                return finalReceiptNode;
            }
        }

        public TransactionType TransactionType { get; set; }

        private string GetReceiptTemplateContent()
        {
            // Keys on the transaction type of ReceiptData, not on this session's own
            // TransactionType property.
            return Printer.GetReceiptTemplateContent(ReceiptData.TransactionType);
        }
        private string GetFinalXMLReceipt()
        {
            if (string.IsNullOrEmpty(Template))
            {
                return string.Empty;
            }
            var receiptBuilder = new XMLTemplateBuilder(ReceiptData);
            var node = receiptBuilder.Build(Template);            
            return XmlHelper.CleanInvalidXmlChars(node.GetXml());
        }
    }
}
