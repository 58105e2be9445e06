/*
 * Purchase history factory: lookups by transaction number (plain, full or as a hold), lists by
 * batch, customer or recall id, and the next transaction and payment numbers for a batch.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System.Collections.Generic;
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("IPurchaseHistoryFactory",
                       "IPurchaseHistoryFactory",
                       "3e3893e8-3510-4089-b144-f6bb443221f6",
                       true,
                       false,
                       "Factory")]
    public interface IPurchaseHistoryFactory : IFactory<IPurchaseHistory>, IReadOnlyFactory<IPurchaseHistory>
    {
        IPurchaseHistory GetByTransactionNumber(int transactionNumber);
        IPurchaseHistory GetFullByTransactionNumber(int transactionNumber);
        IEnumerable<IPurchaseHistory> GetCollectionByBatchNumber(int batchNumber);
        IEnumerable<IPurchaseHistory> GetCollectionByCustomerId(int customerId);
        IEnumerable<IPurchaseHistory> GetCollectionByRecallID(int recallId);
        IPurchaseHistory GetFullTransactionHoldByTransactionNumber(int transactionNumber);
        /// <summary>
        /// connectionString defaults to null, so callers may omit it.
        /// </summary>
        IEnumerable<IPurchaseHistory> GetFullCollectionByBatchNumber(int batchNumber, string connectionString = null);
        /// <summary>
        /// Both next-number methods return int?, so callers must handle a null result before using
        /// the number.
        /// </summary>
        int? GetNextTransactionNumber(int batchNumber);
        int? GetNextPaymentNumber(int batchNumber);
    }
}
