/*
 * Lookup contract for voucher entries that adds queries to IFactory and IReadOnlyFactory.
 * GetByVoucherID returns one entry and GetCollectionByVoucherID returns a sequence for the same
 * int, so choose by whether every entry is needed.
 */
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("IVoucherEntryFactory", "IVoucherEntryFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface IVoucherEntryFactory : IFactory<IVoucherEntry>, IReadOnlyFactory<IVoucherEntry>
    {
        IVoucherEntry GetByVoucherID(int id);
        IVoucherEntry GetByVoucherIDAndItemID(int voucherID, int itemID);
        IEnumerable<IVoucherEntry> GetCollectionByVoucherID(int voucherID);
        IEnumerable<IVoucherEntry> GetCollectionByTransactionNumber(int transactionNumber);
    }
}
