using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models.Item;
using MELDADEX.Communication.Core.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>  
    /// Performs operations (e.g. insert/update etc) on Item and ItemClassComponents tables in the database.  
    /// </summary> 
    public class LMAndAssemblyIItemCommands : ILMAndAssemblyIItemCommands
    {
        #region Private Fields
        private IDistributedDataOperationManager _jobs;
        private IPartialUpdateManager _partialUpate;
        private ILMAndAssemblyIItemQueries _iLMAndAssemblyIItemQueries;
        private IMiscellaneousQueries _miscQueries;
        #endregion
        #region Constructors
        /// <summary>  
        /// Initializes a new instance of the this class.
        /// </summary>  
        /// <param name="jobs">A reference to the instance of the class that manages job synchronization</param>  
        /// <param name="partialUpate">A reference to the instance of the class that provides information about partial updates</param>  
        /// <param name="iLMAndAssemblyIItemQueries">A reference to the instance of the class that performs queries on the Item,ItemClass and ItemClassComponent tables.</param>  
        /// <param name="miscQueries">A reference to the instance of the class that performs queries related to miscellaneous operations</param>  
        public LMAndAssemblyIItemCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpate, ILMAndAssemblyIItemQueries iLMAndAssemblyIItemQueries, IMiscellaneousQueries miscQueries)
        {
            _partialUpate = partialUpate;
            _jobs = jobs;
            _iLMAndAssemblyIItemQueries = iLMAndAssemblyIItemQueries;
            _miscQueries = miscQueries;
        }
        #endregion

        private const string sqlInsertIntoItemClass = @"INSERT INTO ItemClass(Description, Dimensions, Title1, Title2, Title3, ClassType, UseComponentPrice, HQID, 
                ItemLookupCode, Notes, DepartmentID, CategoryID, Price, Cost, SupplierID, BarcodeFormat, SubDescription1, SubDescription2, SubDescription3, 
                TaxID,SyncGuid) VALUES (@Description,@Dimensions,@Title1,@Title2,@Title3,@ClassType,@UseComponentPrice,@HQID,@ItemLookupCode,@Notes,@DepartmentID,
                @CategoryID,@Price,@Cost,@SupplierID,@BarcodeFormat,@SubDescription1,@SubDescription2,@SubDescription3,@TaxID,@SyncGuid);SELECT @@IDENTITY";

        /// <summary>
        /// Like the item class insert, this returns the new component ID as its only result.
        /// </summary>
        private const string sqlInsertIntoItemClassComp = @"INSERT INTO ItemClassComponent(ItemClassID, ItemID, Quantity, Detail1, Detail2, Detail3, LastUpdated, Price,SyncGuid)
				VALUES (@ItemClassID,@ItemID,@Quantity,@Detail1,@Detail2,@Detail3,@LastUpdated,@Price,@SyncGuid);SELECT @@IDENTITY";

        /// <summary>
        /// {UPDATED_FIELDS} is replaced at run time with the SET list of changed columns. The
        /// values themselves are still bound as parameters from the model.
        /// </summary>
        private const string sqlUpdateItem = @"UPDATE Item SET {UPDATED_FIELDS} WHERE ID = @ID";

        private const string sqlUpdateItemclass =@"UPDATE ItemClass SET {UPDATED_FIELDS} WHERE ID = @ID";

        /// <summary>
        /// Overwrites every column except SyncGuid, so a component keeps its sync identity across
        /// updates.
        /// </summary>
        private const string sqlUpdateItemclassComponent =@"UPDATE ItemClassComponent SET ItemClassID=@ItemClassID, ItemID=@ItemID, Quantity =@Quantity,Detail1=@Detail1,Detail2=@Detail2,Detail3=@Detail3,LastUpdated=@LastUpdated,Price=@Price WHERE ID=@ID";

        private const string sqlDeleteItemclassComponent ="DELETE ItemClassComponent WHERE ID=@id";

        private const string sqlSelectItemRecById = "Select * from Item where ID=@ID";

        private const string sqlSelectItemClassRecById = "Select * from ItemClass where ID=@ID";

        private const string sqlSelectItemClassCoponentRecById = "Select * from ItemClassComponent where ItemID=@ID";

        #region Public Methods 

        /// <summary>  
        /// Insert the item class data into itemclass table based on given values.
        /// </summary> 
        /// <param name="context">Transaction context object.</param>
        /// <param name="itemClassModel"> Values used to insert the record into itemclass table.</param> 
        async Task<ItemClassModel> ILMAndAssemblyIItemCommands.InsertItemClassAsync(IMeldadexTransactionContext context, ItemClassModel itemClassModel)
        {
            // The new ID is written into the given model, and the same instance is returned. The
            // ID is 0 if no row came back.
            IEnumerable<int> returneditemClassModel = await context.Connection.QueryAsync<int>(sqlInsertIntoItemClass, itemClassModel, context.Transaction);
            itemClassModel.ID = returneditemClassModel.FirstOrDefault();
            return itemClassModel;
        }


        /// <summary>  
        /// Insert the item class component data into itemclasscomponent table based on given values.
        /// </summary> 
        /// <param name="context">Transaction context object.</param>
        /// <param name="classComponentModel"> Values used to insert the record into itemclasscomponent table.</param> 
        async Task<ItemClassComponentModel> ILMAndAssemblyIItemCommands.InsertItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel classComponentModel)
        {
            IEnumerable<int> returnedclassComponentModel = await context.Connection.QueryAsync<int>(sqlInsertIntoItemClassComp, classComponentModel, context.Transaction);
            classComponentModel.ID = returnedclassComponentModel.FirstOrDefault();

            return classComponentModel;
        }



        /// <summary>  
        /// Update the value in Itemclass table based on given values. Only Changed field get updated.         
        ///</summary> 
        /// <param name="context">Transaction context object.</param>
        /// <param name="itemClassModel">itemClassModel holding the ItemClass values.</param> 
        async Task ILMAndAssemblyIItemCommands.UpdateItemClass(IMeldadexTransactionContext context, ItemClassModel itemClassModel)
        {
            // The stored row is read first so the partial-update manager can compare it with the
            // incoming model.
            ItemClassModel itemClassRecord = await context.Connection.QueryFirstOrDefaultAsync<ItemClassModel>(sqlSelectItemClassRecById, new { itemClassModel.ID }, context.Transaction);

            // An ID with no stored row is ignored, with no update and no error.
            if (itemClassRecord == null) { return; }

            IDictionary<string, Func<object, object>> lamdaGettersUpdates = _partialUpate.GetGettersOfTheChangedFields<ItemClassModel>(itemClassRecord, itemClassModel);

            // Nothing is executed when no field differs, which keeps the statement from having an
            // empty SET.
            if (lamdaGettersUpdates.Count > 0)
            {
                string query = sqlUpdateItemclass.Replace("{UPDATED_FIELDS}", lamdaGettersUpdates.GenerateUpdateSql());
                // The whole model is the parameter object, so every column named in the SET list
                // must exist as a property of ItemClassModel.
                await context.Connection.ExecuteAsync(query, itemClassModel, context.Transaction);
            }
        }


        /// <summary>  
        /// Update the value in ItemclassComponents table based on given values.         
        ///</summary> 
        /// <param name="context">Transaction context object.</param>
        /// <param name="classComponentModel">ItemClassComponentModel holding the ItemClassComponent values.</param> 
        async Task ILMAndAssemblyIItemCommands.UpdateItemClassComponent(IMeldadexTransactionContext context, ItemClassComponentModel classComponentModel)
        {
            // There is no existence check here; an unknown ID updates zero rows without error.
            await context.Connection.ExecuteAsync(sqlUpdateItemclassComponent, classComponentModel, context.Transaction);
        }

        /// <summary>  
        /// Delete the Item ClassComponents table based on given id.         
        ///</summary> 
        /// <param name="context">Transaction context object.</param>
        /// <param name="id">id of the ItemClassComponent table.</param>
        async Task ILMAndAssemblyIItemCommands.DeleteItemClassComponent(IMeldadexTransactionContext context,int id)
        {
            await context.Connection.ExecuteAsync(sqlDeleteItemclassComponent, new {id},context.Transaction);
        }


        /// <summary>  
        /// Update the value in Item based on given values.Besides,It will also publish this update job in the DistributedDataOperation table         
        ///</summary> 
        ///<param name="context">Transaction context object.</param>
        /// <param name="itemModel">itemModel holding the Item values.</param> 
        async Task ILMAndAssemblyIItemCommands.UpdateItem(IMeldadexTransactionContext context, ItemModel itemModel)
        {
            // As with item classes, the stored row is needed for the field comparison, and a
            // missing row ends the method before any job is queued.
            ItemModel itemRecord = await context.Connection.QueryFirstOrDefaultAsync<ItemModel>(sqlSelectItemRecById, new { itemModel.ID }, context.Transaction);

            if (itemRecord == null) { return; }

            IDictionary<string, Func<object, object>> changedFields = _partialUpate.GetGettersOfTheChangedFields<ItemModel>(itemRecord, itemModel);
            // The SQL runs only when user-changed fields remain. The SET list is built from all
            // changed fields, so any other differing fields are written along with them.
            var userChangedFields = changedFields.GetUserUpdatedProperties<ItemModel>(itemModel);

            if (userChangedFields.Count > 0)
            {
                string query = sqlUpdateItem.Replace("{UPDATED_FIELDS}", changedFields.GenerateUpdateSql());
                 await context.Connection.ExecuteAsync(query, itemModel, context.Transaction);
            }

            // The job is queued even when no SQL update ran, and it is given the full
            // changed-field set. It runs after the update in the same transaction, so a rollback
            // drops both.
            await _jobs.UpdateSynchronizableEntityAsyncV2<ItemModel>(context, itemModel, Destination.None, null, -1, changedFields);
        }
       
        /// <summary>
        /// Gets the sync-guids of the records that the foreign keys of the given item refer to.
        /// </summary>
        /// <param name="context">Transaction context object</param>
        /// <param name="item">An object of ItemModel class. Holds the foreign key values of the item.</param>
        /// <returns>A dictionary of sync guids keyed by the foreign key column name.</returns>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, ItemModel item)
        {

            // Keys ignore case, so "departmentid" finds the same entry as "DepartmentID".
            IDictionary<string, Guid> dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["DepartmentID"] = await _miscQueries.GetSyncGuidAsync(context, "Department", item.DepartmentID);
            dict["CategoryID"] = await _miscQueries.GetSyncGuidAsync(context, "Category", item.CategoryID);
            dict["MessageID"] = await _miscQueries.GetSyncGuidAsync(context, "ItemMessage", item.MessageID);
            dict["QuantityDiscountID"] = await _miscQueries.GetSyncGuidAsync(context, "QuantityDiscount", item.QuantityDiscountID);
            dict["TaxID"] = await _miscQueries.GetSyncGuidAsync(context, "Tax", item.TaxID);
            dict["SupplierID"] = await _miscQueries.GetSyncGuidAsync(context, "Supplier", item.SupplierID);
            // SubCategoryID resolves against Category, the same table as CategoryID. MessageID
            // uses ItemMessage and SaleScheduleID uses Schedule, so a key name does not always
            // match its table.
            dict["SubCategoryID"] = await _miscQueries.GetSyncGuidAsync(context, "Category", item.SubCategoryID);
            dict["SaleScheduleID"] = await _miscQueries.GetSyncGuidAsync(context, "Schedule", item.SaleScheduleID);
            dict["TenderID"] = await _miscQueries.GetSyncGuidAsync(context, "Tender", item.TenderID);
            return dict;
        }



        /// <summary>
        /// Gets the sync-guids of the item and the item class that the given item class component refers to.
        /// </summary>
        /// <param name="context">Transaction context object</param>
        /// <param name="classComponentModel">An object of ItemClassComponentModel class. Holds the foreign key values of the component.</param>
        /// <returns>A dictionary of sync guids including the item class sync guid.</returns>
        private async Task<IDictionary<string, Guid>> GetForeignKeysItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel classComponentModel)
        {
            // This uses the same case-insensitive keying; the component's item and item class are
            // resolved separately.
            IDictionary<string, Guid> dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["ItemID"] = await _miscQueries.GetSyncGuidAsync(context, "Item", classComponentModel.ItemID);
            dict["ItemClassID"] = await _miscQueries.GetSyncGuidAsync(context, "ItemClass", classComponentModel.ItemClassID);
            return dict;
        }


        /// <summary>  
        /// Add a distributed job for the insertion operation on ItemClass table to the DistributedDataOperation table.
        /// </summary>
        /// <param name="context">Transaction context object.</param>
        /// <param name="itemClass">An object of ItemClassModel class. Holds information about the inserted item class.</param>
        /// <param name="parameters">The list of parameters for the job</param>        
        async Task ILMAndAssemblyIItemCommands.InsertItemClassJobAsync(IMeldadexTransactionContext context, ItemClassModel itemClass, params object[] parameters)
        {
            // Queues the job for the stores under the entity name "ItemClass"; the parameters are
            // passed through unchanged.
            await _jobs.InsertSynchronizableEntityAsyncV2(context, itemClass, Destination.None, null, -1, "ItemClass", parameters);
        }

        /// <summary>  
        /// Add a distributed job for the update operation on ItemClass table to the DistributedDataOperation table.
        /// </summary>
        /// <param name="context">Transaction context object.</param>        
        /// <param name="parameters">The list of parameters for the job</param> 
        async Task ILMAndAssemblyIItemCommands.UpdateItemClassJobAsync(IMeldadexTransactionContext context, ItemClassModel itemClass, params object[] parameters)
        {
            // Unlike UpdateItem, no changed-field set is passed here (null).
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, itemClass, Destination.None, null, -1, null, "ItemClass", parameters);
        }

        #endregion
    }
}
