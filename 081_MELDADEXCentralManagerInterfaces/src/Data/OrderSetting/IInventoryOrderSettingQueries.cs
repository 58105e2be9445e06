/*
 * Two pairs of contracts with identical member lists, one pair for inventory order settings and
 * one for item creation settings. Each pair is split into queries and commands over
 * OrderSettingDataModel and MaskViewModel. The queries load all rows and answer existence checks
 * by id plus app id, by mask type, or for any mask records at all.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.OrderSetting
{
    public interface IInventoryOrderSettingQueries
    {
        Task<IEnumerable<OrderSettingDataModel>> GetOrderSettingData();

        Task<IEnumerable<MaskViewModel>> GetMaskOrderData();

        Task<bool> HasInvOrderSettingWithIDAndAppIdAsync(int ID, int AppId);

        Task<bool> HasMaskAync(int Type);

        Task<bool> HasMaskRecordsAync();
    }

    /// <summary>
    /// Same members as IInventoryOrderSettingCommand, but a separate type, so each can be bound to
    /// its own implementation.
    /// </summary>
    public interface IItemCreationSettingCommand
    {
        Task UpdateOrderSetting(IMeldadexTransactionContext context, OrderSettingDataModel orderSetting);

        Task<OrderSettingDataModel> InsertOrderSettingAsync(IMeldadexTransactionContext context, OrderSettingDataModel orderSetting);

        Task UpdateMask(IMeldadexTransactionContext context, MaskViewModel mask);

        Task<MaskViewModel> InsertMaskAsync(IMeldadexTransactionContext context, MaskViewModel mask);
    }

    /// <summary>
    /// Mirrors IInventoryOrderSettingQueries member for member.
    /// </summary>
    public interface IItemCreationSettingQueries
    {
        Task<IEnumerable<OrderSettingDataModel>> GetOrderSettingData();

        Task<IEnumerable<MaskViewModel>> GetMaskOrderData();

        Task<bool> HasInvOrderSettingWithIDAndAppIdAsync(int ID, int AppId);

        Task<bool> HasMaskAync(int Type);

        Task<bool> HasMaskRecordsAync();
    }
}
