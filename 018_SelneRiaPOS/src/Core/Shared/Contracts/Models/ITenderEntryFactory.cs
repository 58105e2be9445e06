/*
 * Extends the cacheable factory for tender entries with a full fetch by ID and four collection
 * lookups, each keyed by one integer: batch number, transaction number, order history ID or
 * payment ID. These keys share their names with the BatchNumber, TransactionNumber, OrderHistoryID
 * and PaymentID properties of ITenderEntry.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.Generic;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITenderEntryFactory",
        "ITenderEntryFactory",
        "3e3893e8-3510-4089-b144-f6bb443221f6",
        true,
        false,
        "Factory")]
    public interface ITenderEntryFactory : ICacheableFactory<ITenderEntry>
    {
        ITenderEntry GetFullByID(int id);

        IEnumerable<ITenderEntry> GetCollectionByBatchNumber(int batchNumber);

        IEnumerable<ITenderEntry> GetCollectionByTransactionNumber(int transactionNumber);

        IEnumerable<ITenderEntry> GetCollectionByOrderHistoryID(int orderHistoryID);

        IEnumerable<ITenderEntry> GetCollectionByPaymentID(int paymentId);
    }
}
