/*
 * Holds one receipt print job: a printer and receipt data go in, and the finished receipt comes
 * out as cleaned XML or as a parsed node tree. The template, the XML string and the node tree are
 * each built lazily on first read and then cached. Each cache is chained to the value it was built
 * from. Changing ReceiptData clears the template and the XML, changing Template clears the XML,
 * and changing the XML clears the node tree, so the next read rebuilds from the current inputs.
 */
using SelneRia.POS.Receipt.Builders;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Receipt.Models
{
    internal class PrintSession : Framework.UIBase
    {
        /// <summary>
        /// Cached template text; null means the next Template read loads it again from Printer for
        /// ReceiptData.TransactionType.
        /// </summary>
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
                // Only a different instance resets the caches; assigning the same data keeps the
                // built receipt. Setting FinalXMLReceipt to empty goes through its setter, so the
                // parsed node tree is dropped as well.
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
                    // Only the cached template is dropped here; an XML receipt already built is
                    // kept until ReceiptData or Template changes or FinalXMLReceipt is reset.
                    printer = value;
                    template = null;
                }
            }
        }

        public string Template
        {
            get
            {
                // Lazy load needs both Printer and ReceiptData to be set, since the loader reads
                // Printer and ReceiptData.TransactionType.
                if (template == null)
                {
                    template = GetReceiptTemplateContent();
                }

                return template;
            }
            set
            {
                // Assigning null while the cache is already null changes nothing, so the template
                // is still loaded lazily later. Set this after ReceiptData, because setting
                // ReceiptData afterwards would discard an explicit template.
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
                // The check is IsNullOrWhiteSpace, so an empty build result is never cached and is
                // rebuilt on every read.
                if (string.IsNullOrWhiteSpace(finalXMLReceipt))                
                    finalXMLReceipt = GetFinalXMLReceipt();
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
                // The tree is parsed from FinalXMLReceipt, which may itself trigger the template
                // load and XML build, and stays cached until FinalXMLReceipt is assigned a
                // different value.
                if (finalReceiptNode == null)
                {
                    var receiptBuilder = new XMLReceiptBuilder();
                    finalReceiptNode = receiptBuilder.SerializeDocument(FinalXMLReceipt);
                }
                return finalReceiptNode;
            }
        }

        private string GetReceiptTemplateContent()
        {
            return Printer.GetReceiptTemplateContent(ReceiptData.TransactionType);
        }

        private string GetFinalXMLReceipt()
        {                     
            // With no template for this printer and transaction type, the receipt is the empty
            // string and no builder runs.
            if (string.IsNullOrEmpty(Template))
                return string.Empty;
            
            var builder = new XMLTemplateBuilderPrinter(ReceiptData);
            // The template is filled from ReceiptData by XMLTemplateBuilderPrinter, and the
            // resulting XML is passed through XmlHelper.CleanInvalidXmlChars before it is cached.
            return XmlHelper.CleanInvalidXmlChars(builder.Build(Template).GetXml());
        }

        
    }
}
