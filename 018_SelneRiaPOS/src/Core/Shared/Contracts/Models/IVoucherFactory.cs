/*
 * Lookup contract for vouchers on top of IFactory and IReadOnlyFactory. It finds a single voucher
 * by id in full form, by item and transaction number with or without a transaction entry id, or by
 * item and number. It returns sequences by number or by transaction number, and
 * GetCollectionByNumber and GetAllCollectionByNumber share one signature.
 */
using System.Collections.Generic;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata("IVoucherFactory", "IVoucherFactory", "3e3893e8-3510-4089-b144-f6bb443221f6", true, false, "Factory")]
    public interface IVoucherFactory : IFactory<IVoucher>, IReadOnlyFactory<IVoucher>
    {
        IVoucher GetFullByID(int id);
        IVoucher GetByItemIDAndTransactionNumber(int itemId, int transactionNumber);
        IVoucher GetByItemIDAndTransactionNumberAndTransactionEntryId(int itemId, int transactionNumber, int transactionEntryId);
        IEnumerable<IVoucher> GetCollectionByNumber(string number);
        IVoucher GetByItemIDAndNumber(int itemId, string number);
        IEnumerable<IVoucher> GetAllCollectionByNumber(string number);
        IEnumerable<IVoucher> GetCollectionByTransactionNumber(int transactionNumber);
    }
}
