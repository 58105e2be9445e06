/*
 * Signature for a handler that receives the cashier whose password was updated.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Contracts
{
    #region

    #endregion

    public delegate void CashierEventUpdatedPasswordHandler(ICashier cashier);
}
