/*
 * Saves order settings and masks within a caller's transaction; the inserts return a model and the
 * updates return nothing. Every method returns a Task, though only the inserts carry the Async
 * suffix.
 */
using MELDADEX.Central.Models;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.OrderSetting
{
    public interface IInventoryOrderSettingCommand
    {
        Task UpdateOrderSetting(IMeldadexTransactionContext context, OrderSettingDataModel orderSetting);

        Task<OrderSettingDataModel> InsertOrderSettingAsync(IMeldadexTransactionContext context, OrderSettingDataModel orderSetting);

        Task UpdateMask(IMeldadexTransactionContext context, MaskViewModel mask);

        Task<MaskViewModel> InsertMaskAsync(IMeldadexTransactionContext context, MaskViewModel mask);

    }
}
