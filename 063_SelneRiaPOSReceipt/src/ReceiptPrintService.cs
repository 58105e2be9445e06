/*
 * Thin entry point that forwards to the ReceiptPrinterManager singleton. Init must run before
 * GetXmlReceipt, which returns whatever session the singleton currently holds.
 */
using SelneRia.POS.Receipt.Models.Information;

using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Receipt
{
    internal class ReceiptPrintService
    {
        public void Init(string connectionString, int registerNumber, int batchNumber, int cashierID, TransactionType transactionType)
        {
            // Note the argument order here: register number comes before batch number.
            ReceiptPrinterManager.Instance.InitPrintSession(connectionString, registerNumber, batchNumber, cashierID, transactionType);
        }
        
        public string GetXmlReceipt()
        {
            return ReceiptPrinterManager.Instance.GetXmlReceipt();
        }
    }
}
