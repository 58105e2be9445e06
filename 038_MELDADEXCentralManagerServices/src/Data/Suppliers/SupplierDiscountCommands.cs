/*
 * Inserts, updates and deletes supplier discount rows in a transaction context supplied by the
 * caller, and queues a matching synchronization job for each change. EntryType picks the table
 * name passed to the job. Department and Category entries also pass a detail model built from the
 * discount, Item entries pass an empty list, and any other EntryType writes the row but queues
 * nothing. Updates first read the stored row and use the partial update manager to find the
 * changed fields. They write only those fields, then look up the SyncGuids of the referenced
 * supplier and unit of measure for the job. Delete queues its job under the base table name.
 */
namespace MELDADEX.Central.Manager.Services.Data.Suppliers
{
    using Dapper;
    using Interfaces;
    using Interfaces.Data;
    using Interfaces.Extensions;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using ViewModels;
    using MELDADEX.Communication.Core.Models;

    /// <summary>
    /// provide supplier discounts commands 
    /// </summary>
    public sealed class SupplierDiscountCommands : ISupplierDiscountCommands
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IPartialUpdateManager _partialUpdates;
        /// <summary>
        /// ID is not in the column list because it is the identity. The trailing SELECT casts
        /// SCOPE_IDENTITY to int so QueryAsync&lt;int&gt; can read the new ID.
        /// </summary>
        private string SqlInsertSupplierDiscountItem = @"Insert into POC_SupplierDiscount (SupplierID, EntryType,EntryID,StartingDate,EndingDate,UOMID,MinQuantity,Discount,SyncGuid) 
                                                    Values (@SupplierID, @EntryType, @EntryID, @StartingDate, @EndingDate, @UOMID, @MinQuantity, @Discount, @SyncGuid)
                                                    SELECT CAST(SCOPE_IDENTITY() AS int)";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="jobs"></param>
        /// <param name="miscQueries"></param>
        /// <param name="partialUpdateManager"></param>
        public SupplierDiscountCommands(IDistributedDataOperationManager jobs,
            IMiscellaneousQueries miscQueries,
            IPartialUpdateManager partialUpdateManager)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _partialUpdates = partialUpdateManager;
        }

        async Task ISupplierDiscountCommands.DeleteSupplierDiscountAsync(IMeldadexTransactionContext context, SupplierDiscountViewModel sDisc)
        {
            // The affected row count is not checked, so the delete job below is queued even when
            // no row had this ID.
            await context.Connection.ExecuteAsync(
                         @"DELETE FROM [POC_SupplierDiscount] WHERE [ID]=@ID",
                         new { ID = sDisc.ID },
                         context.Transaction);

            await _jobs.DeleteSynchronizableEntityAsyncV2(context, sDisc, Destination.None, null, -1, "POC_SupplierDiscount");
        }

        async Task<SupplierDiscountModel> ISupplierDiscountCommands.InsertSupplierDiscountAsync(IMeldadexTransactionContext context, SupplierDiscountModel suppDiscount)
        {
            // FirstOrDefault yields 0 if the query returned no row.
            var result = await context.Connection.QueryAsync<int>(SqlInsertSupplierDiscountItem, suppDiscount, context.Transaction);
            suppDiscount.ID = result.FirstOrDefault();

            // Stays empty on the Item branch; the Department and Category branches each add one
            // detail model.
            List<object> detailsModel = new List<object>();

            // EntryType is stored as an int, so each branch compares it against an enum value cast
            // to int. A value matching none of the three branches queues no job.
            if (suppDiscount.EntryType == (int)Models.Enums.SupplierDiscountEntryType.Department)
            {
                var discDeptModel = new SupplierDiscount_DeptModel(suppDiscount);

                detailsModel.Add(discDeptModel);

                // The job gets the discount with its new ID and the department detail model, under
                // the department table name.
                await _jobs.InsertSynchronizableEntityAsyncV2(context, suppDiscount, Destination.None, null, -1, "POC_SupplierDiscount_Department", detailsModel);
            }
            else if (suppDiscount.EntryType == (int)Models.Enums.SupplierDiscountEntryType.Category)
            {
                var discCatModel = new SupplierDiscount_CatModel(suppDiscount);

                detailsModel.Add(discCatModel);

                await _jobs.InsertSynchronizableEntityAsyncV2(context, suppDiscount, Destination.None, null, -1, "POC_SupplierDiscount_Category", detailsModel);
             }
            else if (suppDiscount.EntryType == (int)Models.Enums.SupplierDiscountEntryType.Item)
            {
                // Item entries build no detail model, so the job gets the empty list.
                await _jobs.InsertSynchronizableEntityAsyncV2(context, suppDiscount, Destination.None, null, -1, "POC_SupplierDiscount_Item", detailsModel);
            }

            return suppDiscount;
        }

        async Task ISupplierDiscountCommands.UpdateSupplierDiscountAsync(IMeldadexTransactionContext context, SupplierDiscountModel suppDiscount)
        {
            // Reads the stored row inside the same transaction as the baseline for change
            // detection. If no row has this ID, the method returns without writing or queuing
            // anything.
            var orignalSupplierDiscount = await context.Connection.QueryFirstOrDefaultAsync<SupplierDiscountModel>("Select * from POC_SupplierDiscount where ID=@ID", new { ID = suppDiscount.ID }, context.Transaction);
            if (orignalSupplierDiscount == null) return;

            // Maps the name of each changed field to its getter. An empty map means nothing
            // differs from the stored row.
            IDictionary<string, Func<object, object>> changedSupplierDiscountData = _partialUpdates.GetGettersOfTheChangedFields<SupplierDiscountModel>(
                orignalSupplierDiscount,
                suppDiscount);

            if (changedSupplierDiscountData.Count > 0)
            {
                // The SET clause is built only from the changed fields. The whole model is the
                // parameter source, so @ID in the WHERE comes from the model.
                await context.Connection.ExecuteAsync(
                @"UPDATE POC_SupplierDiscount SET " + changedSupplierDiscountData.GenerateUpdateSql() + " where ID=@ID", suppDiscount, context.Transaction);
            }

            // Keys are case-insensitive, so "supplierid" and "SupplierID" reach the same entry.
            // referenceGuids is the same instance under a second name.
            var dctReferenceGuid = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase); //the dictionary of guids for foreign keys
            var referenceGuids = dctReferenceGuid;
            // These lookups and the job below run even when no field changed, in which case the
            // job receives the empty change map.
            referenceGuids.Add("SupplierID", await _miscQueries.GetSyncGuidAsync(context, "Supplier", suppDiscount.SupplierID));
            referenceGuids.Add("UOMID", await _miscQueries.GetSyncGuidAsync(context, "POA_UOM", suppDiscount.UOMID));

            List<object> detailsModel = new List<object>();

            // Same EntryType branching as insert. Any other value updates the row but queues no
            // job.
            if (suppDiscount.EntryType == (int)Models.Enums.SupplierDiscountEntryType.Department)
            {
                var discDeptModel = new SupplierDiscount_DeptModel(suppDiscount);
                detailsModel.Add(discDeptModel);
                await _jobs.UpdateSynchronizableEntityAsyncV2(context, suppDiscount, Destination.None, referenceGuids, -1, changedSupplierDiscountData, "POC_SupplierDiscount_Department", detailsModel);
            }
            else if (suppDiscount.EntryType == (int)Models.Enums.SupplierDiscountEntryType.Category)
            {
                var discCatModel = new SupplierDiscount_CatModel(suppDiscount);
                detailsModel.Add(discCatModel);

                await _jobs.UpdateSynchronizableEntityAsyncV2(context, suppDiscount, Destination.None, referenceGuids, -1, changedSupplierDiscountData, "POC_SupplierDiscount_Category", detailsModel);
            }
            else if (suppDiscount.EntryType == (int)Models.Enums.SupplierDiscountEntryType.Item)
            {
                await _jobs.UpdateSynchronizableEntityAsyncV2(context, suppDiscount, Destination.None, referenceGuids, -1, changedSupplierDiscountData, "POC_SupplierDiscount_Item", detailsModel);
            }
        }
    }
}
