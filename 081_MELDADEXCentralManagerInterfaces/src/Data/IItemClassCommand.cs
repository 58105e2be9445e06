using MELDADEX.Central.Models.Item;
using System;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IItemClassCommand
    {
        /// <summary>
        /// Item class and item inserts return an int rather than a model.
        /// </summary>
        Task<int> InsertItemClassAsync(IMeldadexTransactionContext context, ItemClassModel itemClass);
        Task UpdateItemClassAsync(IMeldadexTransactionContext context, ItemClassModel itemClass);
        Task<int> InsertItemAsync(IMeldadexTransactionContext context, ItemModel _Item);
        Task UpdateItemAsync(IMeldadexTransactionContext context, ItemModel _Item);
        /// <summary>
        /// Takes an ItemClassID, unlike the DeleteItemClassComponent overloads below, which take a
        /// component id or SyncGUID.
        /// </summary>
        Task DeleteItemClassComponentAsync(IMeldadexTransactionContext context, int ItemClassID);
        /// <summary>
        /// Returns an int, like the other inserts here that do not return a model.
        /// </summary>
        Task<int> InsertItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel _ICCMoels);
        Task UpdateItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel _ICCMoels);
        Task InsertMatrixAttributeDisplayOrderAsync(IMeldadexTransactionContext context, MatrixAttributeDisplayOrderModel _MADOModel);
        Task UpdateMatrixAttributeDisplayOrderAsync(IMeldadexTransactionContext context, MatrixAttributeDisplayOrderModel _MADOModel);
        Task UpdateItemDynamicsAsync(IMeldadexTransactionContext context, ItemDynamicModel _ItemDyn);
        /// <summary>
        /// Takes arrays of stores and items together in one call.
        /// </summary>
        Task PrepareItemDynamic(IMeldadexTransactionContext context, int[] stores, int[] items);

        /// <summary>
        /// Inserts a new Item Class Job in the ManagerUpstream table based on the data in <paramref name="itemClass"/>.
        /// </summary>
        Task InsertItemClassJobAsync(IMeldadexTransactionContext context, ItemClassModel itemClass, params object[] parameters);
        /// <summary>
        /// Inserts a new Item Class Job in the ManagerUpstream table based on the data in <paramref name="itemClass"/>.
        /// If there is already an existing unsent job created for the an ItemClass, the existing unsent job is deleted and replaced with the current job.
        /// </summary>
        Task UpdateItemClassJobAsync(IMeldadexTransactionContext context, ItemClassModel itemClass, params object[] parameters);

        /// <summary>
        /// Deletes an ItemClassComponent marked using its primary key.
        /// </summary>
        Task DeleteItemClassComponent(IMeldadexTransactionContext context, int id);

        /// <summary>
        /// Deletes an ItemClassComponent marked using its SyncGUID GUID.
        /// </summary>
        Task DeleteItemClassComponent(IMeldadexTransactionContext context, Guid itemClassComponentSyncGuid);
    }
}
