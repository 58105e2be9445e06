/*
 * Purchase history entry factory: single and collection lookups by transaction number with hold
 * variants, a full lookup by id, a customer's entries, and two async bulk writes.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using BaseClasses;
    using MetaData;

    [InterfaceMetadata("IPurchaseHistoryEntryFactory",
                       "IPurchaseHistoryEntryFactory",
                       "3e3893e8-3510-4089-b144-f6bb443221f6",
                       true,
                       false,
                       "Factory")]
    public interface IPurchaseHistoryEntryFactory : IFactory<IPurchaseHistoryEntry>, IReadOnlyFactory<IPurchaseHistoryEntry>
    {
        IPurchaseHistoryEntry GetByTransactionNumber(int transactionNumber);
        IPurchaseHistoryEntry GetFullByID(int id);
        IPurchaseHistoryEntry GetFullByTransactionHoldIDForTransactionHold(int id);
        IEnumerable<IPurchaseHistoryEntry> GetCollectionByTransactionNumber(int transactionNumber);
        IEnumerable<IPurchaseHistoryEntry> GetCollectionByTransactionNumberForHold(int transactionNumber);
        IEnumerable<IPurchaseHistoryEntry> GetCollectionByCustomerID(int customerID);
        /// <summary>
        /// Both async writes take a sequence of models and return a Task of Tuple&lt;bool,
        /// string&gt;, so callers await it and read Item1 and Item2. InsertBulk has no Async suffix
        /// but is awaited the same way.
        /// </summary>
        Task<System.Tuple<bool, string>> SaveDetailIDAsync(IEnumerable<IPurchaseHistoryEntry> models);
        Task<System.Tuple<bool, string>> InsertBulk(IEnumerable<IPurchaseHistoryEntry> models);
    }
}
