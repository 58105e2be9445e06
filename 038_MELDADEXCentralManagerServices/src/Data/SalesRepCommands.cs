/*
 * Writes SalesRep rows and their SalesRepExt XML rows on the caller's connection and transaction,
 * then reports each change to the distributed data operation manager for synchronization. Updates
 * are partial: the current row is re-read by AutoID, the partial update manager compares it with
 * the incoming model, and only the changed columns are put into a generated UPDATE. The overloads
 * that take a SalesRepModelExt keep the Inactive flag as an extended property in SalesRepExt XML
 * instead of a SalesRep column. Those overloads make one sync call per store id returned by the
 * model's Stores delegate, while the other overloads make a single sync call.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ExtendedProperties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class SalesRepCommands : ISalesRepCommands
    {
        private readonly IDistributedDataOperationManager _jobs;
        private readonly IPartialUpdateManager _partialUpdateMgr;
        public SalesRepCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateMgr)
        {
            _jobs = jobs;
            _partialUpdateMgr = partialUpdateMgr;
        }

        /// <summary>
        /// ID is inserted as 0 and then set to the identity just generated, so ID and AutoID hold
        /// the same value; the trailing SELECT returns it, and the insert methods read it as the new ID.
        /// </summary>
        private const string sqlInsertSalesRep = @"INSERT INTO SalesRep (Number,PercentOfSale,Name,EmailAddress,LastUpdated,PercentOfProfit,Telephone,SyncGuid, FixedRate,HQID,ID)
                    VALUES (@Number,@PercentOfSale,@Name,@EmailAddress,@LastUpdated,@PercentOfProfit,@Telephone,@SyncGuid, @FixedRate,@HQID,0)
DECLARE @CID int = SCOPE_IDENTITY();
UPDATE SalesRep SET ID = @CID WHERE AutoID = @CID
SELECT @CID";

        private const string sqlUpdateSalesRep = @"UPDATE SalesRep SET Number = @Number,PercentOfSale = @PercentOfSale,Name = @Name,EmailAddress = @EmailAddress,Telephone = @Telephone, FixedRate = @FixedRate,HQID=@HQID,
			        LastUpdated = @LastUpdated,PercentOfProfit = @PercentOfProfit where (AutoID = @AutoID)";
   
        /// <summary>
        /// Matches on ID; for rows created by sqlInsertSalesRep, ID equals AutoID.
        /// </summary>
        private const string SqlDeleteSalesRep = @"Delete FROM SalesRep WHERE (ID = @ID)";
       
        Task ISalesRepCommands.DeleteSalesRepAsync(IMeldadexTransactionContext context, int SalesRepId)
        {
            // Only the SalesRep row is removed; no SalesRepExt row is touched and no sync call is
            // made.
            return context.Connection.ExecuteAsync(SqlDeleteSalesRep, new { ID = SalesRepId }, context.Transaction);
        }

        async Task ISalesRepCommands.UpdateSalesRepAsync(IMeldadexTransactionContext context, SalesRepModel SalesRep)
        {
            SalesRep.LastUpdated = DateTime.Now;
            // Re-reads the stored row inside the same transaction so the comparison is made
            // against what this transaction currently sees.
            var dbModel = await context.Connection.QueryFirstOrDefaultAsync<SalesRepModel>(@"
            SELECT * FROM SALESREP WHERE AutoID=@AutoID", new { AutoID = SalesRep.AutoID }, context.Transaction);
            // When no row has this AutoID the method returns without writing SQL or calling sync.
            if (dbModel == null) return;
            var changedFields = _partialUpdateMgr.GetGettersOfTheChangedFields(dbModel, SalesRep);

            // The UPDATE runs only if at least one user-updated property changed; otherwise no SQL
            // is sent, though the sync call below still runs.
            if (changedFields.GetUserUpdatedProperties(SalesRep).Count > 0)
            {
                // The SET clause comes from the changed fields, and Dapper binds its parameters
                // from SalesRep properties, so the generated parameter names must match model
                // property names.
                var queryStatement = "UPDATE SALESREP SET " + changedFields.GenerateUpdateSql() + " WHERE AutoID = @AutoID";
                await context.Connection.ExecuteAsync(queryStatement, SalesRep, context.Transaction);
            }

            // Passes the changed getters so the sync call can handle only the changed fields.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, SalesRep, gettersOfChanged: changedFields);
        }

        async Task<SalesRepModel> ISalesRepCommands.InsertSalesRepAsync(IMeldadexTransactionContext context, SalesRepModel SalesRep)
        {
            SalesRep.LastUpdated = DateTime.Now;
            var ids = await context.Connection.QueryAsync<int>(sqlInsertSalesRep, SalesRep, context.Transaction);
            // The batch returns the identity written into both ID and AutoID; with no returned row
            // FirstOrDefault gives 0.
            SalesRep.ID = ids.FirstOrDefault();
            await _jobs.InsertSynchronizableEntityAsyncV2(context, SalesRep, tableName: "SalesRep");
            return SalesRep;
        }

        private const string sqlInsertSalesRepExt = @"INSERT INTO [SalesRepExt] ([SalesRepId], [XmlData], [SyncGuid]) VALUES (@SalesRepId, @XmlData, @SyncGuid)";
        async Task<SalesRepModel> ISalesRepCommands.InsertSalesRepAsync(IMeldadexTransactionContext context, SalesRepModel salesRep, SalesRepModelExt salesRepExt)
        {
            salesRep.LastUpdated = DateTime.Now;
            var ids = await context.Connection.QueryAsync<int>(sqlInsertSalesRep, salesRep, context.Transaction);
            salesRep.ID = ids.FirstOrDefault();

            // Links the extension row to salesRep.ID, which equals AutoID after the insert; the
            // read queries join SalesRepExt.SalesRepId to AutoID.
            salesRepExt.SalesRepId = salesRep.ID;
            salesRepExt.SyncGuid = salesRep.SyncGuid;
            // GenerateExtendedProperties returns a new list built by ToList, so clearing
            // ExtendedProperties next does not empty the result.
            var result = GenerateExtendedProperties(salesRepExt);
            salesRepExt.ExtendedProperties.Clear();
            salesRepExt.ExtendedProperties.AddRange(result);
            // XmlData is rebuilt from the new property list before the insert, so the stored XML
            // carries the current Inactive value.
            salesRepExt.XmlData = salesRepExt.GetXmlData();
            await context.Connection.QueryAsync<int>(sqlInsertSalesRepExt, salesRepExt, context.Transaction);

            List<object> parameterObjects = new List<object>();
            // The extension model goes to each sync call as an extra parameter alongside the sales
            // rep.
            parameterObjects.Add(salesRepExt);
            var storesids = salesRep.Stores?.Invoke();
            foreach (var i in storesids)
            {
                // One sync call per store id; if Stores yields no ids, no sync call is made at
                // all, unlike the single-argument insert.
                await _jobs.InsertSynchronizableEntityAsyncV2(context, salesRep, explicitlyRequestedStoreId: i, tableName: "SalesRep", parameters: parameterObjects.ToArray());
            }

            return salesRep;
        }

        /// <summary>
        /// This name is used both for the model field dropped from the changed set and for the XML
        /// property that holds the flag, which SalesRepQueries reads by this name.
        /// </summary>
        private const string Inactive_propertyName = "Inactive";
        private const string ExtendedProperties_propertyName = "ExtendedProperties";
        async Task ISalesRepCommands.UpdateSalesRepAsync(IMeldadexTransactionContext context, SalesRepModel salesRep, SalesRepModelExt salesRepExt)
        {
            salesRep.LastUpdated = DateTime.Now;
            var dbModel = await context.Connection.QueryFirstOrDefaultAsync<SalesRepModel>(@"SELECT * FROM SALESREP WHERE AutoID=@AutoID", new { AutoID = salesRep.AutoID }, context.Transaction);
            if (dbModel == null) return;
            var changedFields = _partialUpdateMgr.GetGettersOfTheChangedFields(dbModel, salesRep);
            // Inactive is dropped from the changed fields, so the generated UPDATE never writes it
            // to SALESREP and sync does not see it as a changed SalesRep field; the flag is stored
            // in SalesRepExt XML instead.
            changedFields.Remove(Inactive_propertyName);
            if (changedFields.GetUserUpdatedProperties(salesRep).Count > 0)
            {
                var queryStatement = "UPDATE SALESREP SET " + changedFields.GenerateUpdateSql() + " WHERE AutoID = @AutoID";
                await context.Connection.ExecuteAsync(queryStatement, salesRep, context.Transaction);
            }



            // The row is matched on both ID and SalesRepId as the caller supplied them, and the
            // result is only tested for null.
            var ext = await context.Connection.QueryFirstOrDefaultAsync<SalesRepModel>(
               "SELECT * FROM SalesRepExt WHERE ID= @ID and SalesRepId = @SalesRepId",
               new
               {
                   ID = salesRepExt.ID,
                   SalesRepId = salesRepExt.SalesRepId
               },
                   context.Transaction);
            if (ext != null)
            {
                var result = GenerateExtendedProperties(salesRepExt);
                salesRepExt.ExtendedProperties.Clear();
                salesRepExt.ExtendedProperties.AddRange(result);
                salesRepExt.XmlData = salesRepExt.GetXmlData();
                // Only XmlData is updated here; SalesRepId and SyncGuid of the existing row stay
                // as they were.
                await context.Connection.ExecuteAsync("UPDATE SalesRepExt SET XmlData = @XmlData WHERE ID= @ID and SalesRepId = @SalesRepId", salesRepExt, context.Transaction);
            }
            else
            {
                // With no matching extension row, a new one is inserted and linked to the sales
                // rep's ID and SyncGuid, as in the insert overload.
                salesRepExt.SalesRepId = salesRep.ID;
                salesRepExt.SyncGuid = salesRep.SyncGuid;
                var result = GenerateExtendedProperties(salesRepExt);
                salesRepExt.ExtendedProperties.Clear();
                salesRepExt.ExtendedProperties.AddRange(result);
                salesRepExt.XmlData = salesRepExt.GetXmlData();
                await context.Connection.QueryAsync<int>(sqlInsertSalesRepExt, salesRepExt, context.Transaction);
            }

            List<object> parameterObjects = new List<object>();
            parameterObjects.Add(salesRepExt);
            var storesids = salesRep.Stores?.Invoke();
            foreach (var i in storesids)
            {
                // One update sync per store id, each with the same changed fields and the
                // extension model; an empty store list means no sync call.
                await _jobs.UpdateSynchronizableEntityAsyncV2(context, salesRep, gettersOfChanged: changedFields, explicitlyRequestedStoreId: i, parameters: parameterObjects.ToArray());
            }


        }

        /// <summary>
        /// Ensures the list has an Inactive property whose value is salesRepExt.Inactive, and drops
        /// any entry named ExtendedProperties. When ExtendedProperties is non-null it is changed in
        /// place: an existing Inactive entry gets the new value, or a new entry is added. For
        /// example, entries Inactive(false) and Color with Inactive true return Inactive(true) and
        /// Color; a null list returns just Inactive.
        /// </summary>
        private List<PropData> GenerateExtendedProperties(SalesRepModelExt salesRepExt)
        {
            PropData PropInactive = null;
            List<PropData> PropList = new List<PropData>();
            if (salesRepExt.ExtendedProperties != null)
            {
                // string.Equals is ordinal and case-sensitive, so an entry named "inactive" is not
                // matched and a second Inactive entry is added.
                PropInactive = salesRepExt.ExtendedProperties.FirstOrDefault(x => x.PropertyName.Equals(Inactive_propertyName));
                // PropList refers to the caller's list, so the Add below also changes
                // salesRepExt.ExtendedProperties.
                PropList = salesRepExt.ExtendedProperties;
            }
            if (PropInactive == null)
            {
                PropInactive = new PropData();
                PropInactive.PropertyName = Inactive_propertyName;
                PropInactive.DisplayName = Inactive_propertyName;
                PropInactive.PropertyType = typeof(bool);
                PropList.Add(PropInactive);

            }
            PropInactive.Value = salesRepExt.Inactive;
            // ToList makes a new list, which is why callers can clear the original before adding
            // these entries back.
            PropList = PropList.Where(x => !x.PropertyName.Equals(ExtendedProperties_propertyName)).ToList();
            return PropList;
        }


    }
}
