/*
 * Factory for item reservations: it truncates all of them, and inserts, updates to a new double
 * quantity or deletes the reservation for a transaction item. ItemReserver_GetSumOfAllRegister
 * totals an IItem's reservations across all registers as a double, and CanDo is exposed as a
 * read-only flag.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts
{
    [InterfaceMetadata("IItemReserveFactory", "IItemReserveFactory", "63DD6900-6FAD-47E4-B6C2-2F91A5F90DB4", true, false, "Factory")]
    public interface IItemReserveFactory : IFactory<IItemReserve>
    {
        #region Reserver

        void ItemReserver_Truncate();

        void ItemReserver_Insert(ITransactionItem transactionItem);

        void ItemReserver_Update(ITransactionItem transactionItem, double newQuantity);

        void ItemReserver_Delete(ITransactionItem transactionItem);

        double ItemReserver_GetSumOfAllRegister(IItem transactionItem);

        bool CanDo { get; }

        #endregion Reserver
    }
}
