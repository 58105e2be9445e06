/*
 * Per-printer receipt settings: three independent sales-receipt flags, with no rule here that only
 * one is set, and whether this printer takes the journal receipt.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("IPrinterOptions", "IPrinterOptions", "3029081b-bf2c-4e38-a626-8e9b2ba1a83f",
        true, false, "Model")]
    public interface IPrinterOptions : IModel
    {
        bool SalesReceipt_DoNotPrintReceipt { get; set; }
        bool SalesReceipt_PrintAutomaticallyAfterEachTransaction { get; set; }
        bool SalesReceipt_PrintOnlyAfterAskCashier { get; set; }
        bool JournalReceiptForThisPrinter { get; set; }
    }
}
