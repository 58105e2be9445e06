/*
 * Inserts, updates and deletes ShipTo rows through CommandsBase, supplying the table name, column
 * list, key column and insert SQL that the base works from. Inserted rows get their generated
 * AutoID copied into the ID column, both in the database and in the returned model. A delete
 * removes the row by AutoID and then passes the model to the distributed data operation manager.
 * That call uses the same transaction context.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models.Customer;
using MELDADEX.Communication.Core.Models;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class ShippingAddressCommands : CommandsBase<ShippingAddressModel>, IShippingAddressCommands
    {
        /// <summary>
        /// This column list drives both halves of the insert statement, so every name here must be
        /// a property of the model to bind as a parameter.
        /// </summary>
        private string[] columns = new[]{

            "Address","Address2","City","Company","Country","CustomerID","HQID",
            "LastUpdated", "Name", "State","StoreID",
            "ID","Zip","EmailAddress","PhoneNumber","FaxNumber","SyncGUID"
            };
        public ShippingAddressCommands(IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager) : base(jobs, partialUpdateManager)
        {
        }

        protected override string TableName => "ShipTo";
        protected override string[] Columns => columns;

        /// <summary>
        /// AutoID is the identity column. ID is set from it after insert.
        /// </summary>
        protected override string Key => "AutoID";

        protected override string SqlInsertModel => basicInsert;

        private string basicInsert => $@"
                            INSERT INTO [dbo].[{ TableName}] ({string.Join(",", Columns.Select(o => { return $"[{o}]"; }))}) VALUES ({string.Join(",", Columns.Select(o => $"@{o}"))})
                            DECLARE @CID int = SCOPE_IDENTITY()
                            UPDATE ShipTo SET ID = @CID  WHERE AutoID = @CID
                            SELECT @CID";

        async Task<ShippingAddressModel> IShippingAddressCommands.InsertAsync(IMeldadexTransactionContext context, ShippingAddressModel model)
        {
            model = await base.OnInsertAsync(context, model).ConfigureAwait(false);
            // Mirrors in the model the ID = AutoID copy the insert SQL makes in the row.
            model.ID = model.AutoID;
            return model;
        }

        async Task IShippingAddressCommands.UpdateAsync(IMeldadexTransactionContext context, ShippingAddressModel model)
        {
            await base.OnUpdateAsync(context, model).ConfigureAwait(false);
        }

        async Task IShippingAddressCommands.DeleteAsync(IMeldadexTransactionContext context, ShippingAddressModel model)
        {
            // The row is deleted first, matched by AutoID and not ID. The synchronization call
            // runs afterwards in the same transaction context.
            await context.Connection.ExecuteAsync("DELETE FROM SHIPTO WHERE AUTOID=@AutoID", new { model.AutoID }, context.Transaction).ConfigureAwait(false);
            await this.DistributedDataOperationManager.DeleteSynchronizableEntityAsyncV2(context, model, Destination.None).ConfigureAwait(false);
        }
    }
}
