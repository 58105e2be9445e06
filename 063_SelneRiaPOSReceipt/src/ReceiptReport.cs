/*
 * Public entry for regenerating X, Z and ZZ report receipts as XML. Each method opens a fresh
 * print service for the given batch and register, sets up a session for its report type, and
 * returns the session's XML. That XML is the empty string when no template applies.
 */
using SelneRia.POS.Device.NewReceiptPrinter;

namespace SelneRia.POS.Receipt
{
    public class ReceiptReport
    {
        /* X-Report, Z-Report and ZZ-Report reprints
                 */
        public string Receipt_GenerateXReport(string connectionstring, int batchNumber, int registerNumber, int cashierID = 0)
        {
            // These methods take the batch number before the register number, while Init takes
            // them the other way round; the arguments are reordered in each call.
            var receiptPrintService = new ReceiptPrintService();
            receiptPrintService.Init(connectionstring, registerNumber, batchNumber, cashierID, Core.Shared.Enumerations.TransactionType.XReport);
            // The session stays in the shared ReceiptPrinterManager singleton after this returns,
            // until the next Init replaces it.
            return receiptPrintService.GetXmlReceipt();
        }

        public string Receipt_GenerateZReport(string connectionstring, int batchNumber, int registerNumber, int cashierID = 0)
        {
            var receiptPrintService = new ReceiptPrintService();
            // Same flow as the X report, with ZReport as the type; it gets the same report
            // template choice in Printer.
            receiptPrintService.Init(connectionstring, registerNumber, batchNumber, cashierID, Core.Shared.Enumerations.TransactionType.ZReport);
            return receiptPrintService.GetXmlReceipt();
        }

        public string Receipt_GenerateZZReport(string connectionstring, int batchNumber, int registerNumber, int cashierID = 0)
        {
            var receiptPrintService = new ReceiptPrintService();
            // Same flow again with ZZReport, which also maps to TemplateReport.
            receiptPrintService.Init(connectionstring, registerNumber, batchNumber, cashierID, Core.Shared.Enumerations.TransactionType.ZZReport);
            return receiptPrintService.GetXmlReceipt();
        }
    }
}
