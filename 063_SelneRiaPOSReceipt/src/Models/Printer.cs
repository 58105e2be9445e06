/*
 * Represents one numbered receipt printer and picks the template text it should use for a
 * transaction. Printer settings come from the register configuration exposed through the
 * ReceiptPrinterManager singleton. The public GetReceiptTemplateContent decides which of the two
 * configured receipt templates applies. For report transactions the choice depends on the printer
 * option and journal flags; for all other transactions it depends on this printer's number. The
 * private overload then picks the field of that template that matches the transaction type.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Receipt.Framework.Printer;
using SelneRia.POS.Receipt.Helpers;

namespace SelneRia.POS.Receipt.Models
{
    internal class Printer : Framework.UIBase
    {
        private const string RECEIPT_TEMPLATE_PATH = @"ReceiptTemplates\receipt.xml";
        private const string RECEIPT_FULLPAGE_TEMPLATE_PATH = @"ReceiptTemplates\fullpage.xml";

        /// <summary>
        /// Printer slot number, fixed at construction; only 1 and 2 select a template for
        /// non-report transactions.
        /// </summary>
        private readonly int number;
        private IConfiguration configuration;
        private IReceiptPrinter receiptPrinter;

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
            // Not cached. Every read goes through ReceiptPrinterManager.Instance.Configuration,
            // which creates a new ReceiptFactory and calls Configuration_Get each time.
            get
            {
                return ReceiptPrinterManager.Instance.Configuration;
            }
        }

        public IReceiptPrinter ReceiptPrinter
        {
            get
            {
                // Created on first read and then reused; if GetReceiptPrinter returns null, the
                // next read asks again.
                if (receiptPrinter == null)
                    receiptPrinter = GetReceiptPrinter();
                return receiptPrinter;
            }
        }

        public string GetReceiptTemplateContent(TransactionType transactionType)
        {            
            // Starts as an empty string and stays empty when there is no configuration or
            // register, or when no rule below matches. PrintSession then produces an empty
            // receipt.
            string template = "";
            if (Configuration != null && Configuration.Register != null)
            {
                // Reports ignore Number: the first slot whose printer option is not None and whose
                // template exists wins. For example, with Printer1 set to None and Printer2 set
                // with Receipt2Template present, a Z report uses Receipt2Template.
                if (ReceiptHelper.IsReport(transactionType))
                {
                    if (Configuration.Register.Printer1OptionsEnum != PrinterOptions.None
                        && Configuration.Register.Receipt1Template != null)
                        template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt1Template);
                    else if (Configuration.Register.Printer2OptionsEnum != PrinterOptions.None
                       && Configuration.Register.Receipt2Template != null)
                        template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt2Template);

                    // If the option-based choice gave nothing, or chose a template whose report
                    // field is empty, the journal flags are tried next: slot 1 first, then slot 2.
                    if (string.IsNullOrEmpty(template))
                    {
                        if (Configuration.Register.Receipt1Template != null)
                            if (Configuration.Register.JournalReceipt1 == true)
                                template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt1Template);
                    }

                    if (string.IsNullOrEmpty(template))
                    {
                        if (Configuration.Register.Receipt2Template != null)
                            if (Configuration.Register.JournalReceipt2 == true)
                                template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt2Template);
                    }
                }
                else
                {
                    // For every non-report transaction, printer 1 uses Receipt1Template and
                    // printer 2 uses Receipt2Template. The template is used when any of the
                    // normal, gift or journal settings for that slot is active; any other number
                    // yields an empty string.
                    if (Number == 1)
                    {
                        if (Configuration.Register.Printer1OptionsEnum != PrinterOptions.None
                            || Configuration.Register.PrinterGift1OptionsEnum != PrinterOptions.None
                            || Configuration.Register.JournalReceipt1 == true)
                            if (Configuration.Register.Receipt1Template != null)
                                template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt1Template);
                    }
                    else if (Number == 2)
                    {
                        if (Configuration.Register.Printer2OptionsEnum != PrinterOptions.None
                         || Configuration.Register.PrinterGift2OptionsEnum != PrinterOptions.None
                         || Configuration.Register.JournalReceipt2 == true)                            
                            if (Configuration.Register.Receipt2Template != null)
                                template = GetReceiptTemplateContent(transactionType, Configuration.Register.Receipt2Template);
                    }
                }
            }
            return template;
        }

        private string GetReceiptTemplateContent(TransactionType transactionType, IReceipt receiptTemplate)
        {
            // Maps the transaction type to one template field. Order shares TemplateWorkOrder,
            // Void and SaleVoid share TemplateCancel, the four report types share TemplateReport,
            // and unlisted types fall back to TemplateSale. A null field comes back as null, which
            // the caller treats as empty.
            string template = "";
            switch (transactionType)
            {
                case TransactionType.Sale:
                    template = receiptTemplate.TemplateSale;
                    break;
                case TransactionType.WorkOrder:
                    template = receiptTemplate.TemplateWorkOrder;
                    break;
                case TransactionType.Quote:
                    template = receiptTemplate.TemplateQuote;
                    break;
                case TransactionType.Order:
                    template = receiptTemplate.TemplateWorkOrder;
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
                case TransactionType.Void:
                    template = receiptTemplate.TemplateCancel;
                    break;
                case TransactionType.SaleVoid:
                    template = receiptTemplate.TemplateCancel;
                    break;
                case TransactionType.Payment:
                    template = receiptTemplate.TemplatePayment;
                    break;
                case TransactionType.XReport:
                    template = receiptTemplate.TemplateReport;
                    break;
                case TransactionType.ZReport:
                    template = receiptTemplate.TemplateReport;
                    break;
                case TransactionType.ZZReport:
                    template = receiptTemplate.TemplateReport;
                    break;
                case TransactionType.TaxFreeReport:
                    template = receiptTemplate.TemplateReport;
                    break;
                default:
                    template = receiptTemplate.TemplateSale;
                    break;
            }
            return template;
        }        

        private IReceiptPrinter GetReceiptPrinter()
        {
            return null;            
        }
    }
}
