/*
 * Represents one of the register's two receipt printers, identified by number. From the register
 * configuration it works out which template text to print for a transaction type and which device
 * driver to print through. The configuration is fetched lazily from ServiceProvider, and the
 * driver is created on first use and then kept. Choosing a template happens in two steps: printer
 * options, gift options and journal flags pick Receipt1Template or Receipt2Template, then the
 * transaction type picks one template field of that configuration.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Receipt.Printers;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Framework;
using SelneRia.POS.Receipt.Framework.Printer;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models
{
    public class Printer : UIBase
    {        
        private const string RECEIPT_TEMPLATE_PATH = @"ReceiptTemplates\receipt.xml";
        private const string RECEIPT_FULLPAGE_TEMPLATE_PATH = @"ReceiptTemplates\fullpage.xml";
        private IConfiguration configuration;
        private IReceiptPrinter receiptPrinter;
        /// <summary>
        /// Only 1 counts as the first printer; any other value takes the second printer's settings
        /// when the driver is created, and gets no template for non-report transactions unless it
        /// is 2.
        /// </summary>
        private readonly int number;

        public Printer(int number)
        {
            this.number = number;
        }

        public int Number
        {
            get { return number; }
        }

        public IConfiguration Configuration
        {
            get
            {
                // Stays null, and is looked up again on each read, while IConfiguration is not
                // registered; template lookup then returns an empty string.
                if (configuration == null)
                {
                    if (ServiceProvider.IsRegistered(typeof (IConfiguration)))
                    {
                        configuration = (IConfiguration) ServiceProvider.GetService(typeof (IConfiguration));
                    }
                }
                return configuration;
            }
        }

        public IReceiptPrinter ReceiptPrinter
        {
            get
            {
                // Built once, from the configuration current at the first read; later
                // configuration changes do not replace it.
                if (receiptPrinter == null)
                {
                    receiptPrinter = GetReceiptPrinter();
                }
                return receiptPrinter;
            }
        }

        public string GetReceiptTemplateContent(TransactionType transactionType)
        {
            string template = "";
            if (Configuration != null && Configuration.Register != null)
            {                
                // Reports ignore this printer's number. Receipt1Template is preferred when printer
                // 1's option is set, otherwise Receipt2Template when printer 2's is. The journal
                // checks below run only if that left the template empty; for example, both options
                // None with JournalReceipt2 true yields Receipt2Template's report template.
                if (ReceiptHelper.IsReport(transactionType))
                {
                    if (Configuration.Register.Printer1OptionsEnum!=PrinterOptions.None && Configuration.Register.Receipt1Template!=null)
                    {
                        template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt1Template);
                    }
                    else if (Configuration.Register.Printer2OptionsEnum != PrinterOptions.None && Configuration.Register.Receipt2Template != null)
                    {
                        template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt2Template);
                    }

                    //Check if journalReceipt1 or journalReceipt2 is true line print will print it
                    if (string.IsNullOrEmpty(template) && Configuration.Register.Receipt1Template != null && Configuration.Register.JournalReceipt1)
                    {
                        template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt1Template);
                    }
                    if (string.IsNullOrEmpty(template) && Configuration.Register.Receipt2Template != null && Configuration.Register.JournalReceipt2)
                    {
                        template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt2Template);
                    }
                }
                else
                {
                    // Non-report transactions read only the configuration matching Number, and any
                    // of the normal, gift or journal settings enables it. For example, printer 1
                    // with only PrinterGift1 set still gets a template from Receipt1Template,
                    // while number 3 matches neither check and returns an empty string.
                    if (Number == 1 && (Configuration.Register.Printer1OptionsEnum != PrinterOptions.None || Configuration.Register.PrinterGift1OptionsEnum != PrinterOptions.None || Configuration.Register.JournalReceipt1) && Configuration.Register.Receipt1Template != null)
                    {
                        template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt1Template);
                    }
                    if (Number == 2 && (Configuration.Register.Printer2OptionsEnum != PrinterOptions.None || Configuration.Register.PrinterGift2OptionsEnum != PrinterOptions.None || Configuration.Register.JournalReceipt2) && Configuration.Register.Receipt2Template != null)
                    {
                        template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt2Template);
                    }
                }
            }
            return template;
        }

        /// <summary>
        /// Work order and work order release share one field, both cancellation types share
        /// TemplateCancel, and the four report types share TemplateReport. Any unlisted type falls
        /// back to TemplateSale.
        /// </summary>
        private string GetReceiptTemplateContent(TransactionType transactionType, IReceipt receiptTemplate)
        {
            string template = "";
            switch (transactionType)
            {
                case TransactionType.Sale:
                    template = receiptTemplate.TemplateSale;
                    break;
                case TransactionType.WorkOrder:
                case TransactionType.WorkOrderRelease:
                    template = receiptTemplate.TemplateWorkOrder;
                    break;
                case TransactionType.Quote:
                    template = receiptTemplate.TemplateQuote;
                    break;
                case TransactionType.Layaway:
                    template = receiptTemplate.TemplateLayaway;
                    break;
                case TransactionType.Drop:
                    template = receiptTemplate.TemplateDrop;
                    break;
                case TransactionType.Payout:
                    template = receiptTemplate.TemplatePayout;
                    break;
                case TransactionType.LayawayCancellation:
                case TransactionType.WorkOrderCancellation:
                    template = receiptTemplate.TemplateCancel;
                    break;
                case TransactionType.Payment:
                    template = receiptTemplate.TemplatePayment;
                    break;
                case TransactionType.ZReport:
                case TransactionType.XReport:
                case TransactionType.CRMReport:
                case TransactionType.EJReport:
                    template = receiptTemplate.TemplateReport;
                    break;
                default:
                    template = receiptTemplate.TemplateSale;
                    break;
            }
            return template;
        }

        /// <summary>
        /// Assumes Configuration and its Register are available. Number 1 uses printer 1's name and
        /// type and any other number uses printer 2's. Type OS gets WindowReceiptPrinter; Opos or
        /// any other type gets OposReceiptPrinter.
        /// </summary>
        private IReceiptPrinter GetReceiptPrinter()
        {
            string printerName = Configuration.Register.Printer1Name;
            PrinterType printerTypes = Configuration.Register.Printer1Type;
            if (Number != 1)
            {
                printerName = Configuration.Register.Printer2Name;
                printerTypes = Configuration.Register.Printer2Type;
            }            
            switch (printerTypes)
            {
                case PrinterType.Opos:
                    return new OposReceiptPrinter(printerName);
                case PrinterType.OS:
                    return new WindowReceiptPrinter(printerName);
                default:
                    return new OposReceiptPrinter(printerName);
            }
        }
    }
}
