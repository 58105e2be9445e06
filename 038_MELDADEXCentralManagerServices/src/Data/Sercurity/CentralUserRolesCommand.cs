/*
 * Writes application roles and user-to-role links, and carries role changes through to cashiers.
 * Role inserts and updates use the CommandsBase column list. Each is then queued as a
 * synchronizable entity through the jobs manager with the same transaction context. UpdateUserRole
 * keeps the central login-role row for a user. RefreshUserPrivilegesAsync copies a POS role's
 * privileges and over/short limits onto the cashiers assigned to it, then queues a
 * CashierPrivilegesModel update toward the stores that hold each cashier.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Security;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Manager.Services.Data.Sercurity
{
    public class CentralUserRolesCommand : CommandsBase<UserRoleModel>, ICentralUserRolesCommand
    {
        /// <summary>
        /// Every sync-job call in this class goes through this manager, not through the dbm passed
        /// to the base.
        /// </summary>
        private readonly IDistributedDataOperationManager _jobs;


        public CentralUserRolesCommand(IDistributedDataOperationManager dbm, IDistributedDataOperationManager jobs, IPartialUpdateManager partialUpdateManager)
            : base(dbm, partialUpdateManager)
        {
            _jobs = jobs;
        }

        protected override string TableName { get { return "MELDADEX_ApplicationRole"; } }

        /// <summary>
        /// ID is not listed here. OnInsertModelAsync reads the new ID from the insert query's
        /// result instead.
        /// </summary>
        protected override string[] Columns
        {
            get
            {
                return new[] { "Code", "Name", "PrivilegesType", "Privileges","OverShortLimitType","MaxOverShortAmount","MaxOverShortPercent", "SyncGUID" };
            }
        }

        protected override async Task<UserRoleModel> OnInsertModelAsync(IMeldadexTransactionContext context, UserRoleModel model)
        {
           // The insert query's result set carries the new ID. Its first value is written to
           // model.ID by reflection. If no value comes back, the ID becomes 0.
           var modelIds = await context.Connection.QueryAsync<int>(SqlInsertModel, model, context.Transaction);

           var idProperty = typeof(UserRoleModel).GetProperty("ID");
            
           idProperty?.SetValue(model, modelIds.FirstOrDefault());

            // The role is queued only after its ID is set. Doing this step earlier would queue a
            // role that still has ID 0.
            await _jobs.InsertSynchronizableEntityAsyncV2(context, model, Destination.None, foreignKeys: null, explicitlyRequestedStoreId: -1, tableName: "MELDADEX_ApplicationRole");

            return model;
        }

        protected override async Task OnUpdateAsync(IMeldadexTransactionContext context, UserRoleModel model)
        {
            // The row update runs before the sync update is queued, on the same context.
            await base.OnUpdateAsync(context, model);
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, model, Destination.None, foreignKeys: null, explicitlyRequestedStoreId: -1, gettersOfChanged: null, tableName: "MELDADEX_ApplicationRole");
        }

        /// <summary>
        /// Does the same work as the protected override, so callers that hold only
        /// ICentralUserRolesCommand get the update and the sync step too.
        /// </summary>
        async Task ICentralUserRolesCommand.OnUpdateAsync(IMeldadexTransactionContext context, UserRoleModel currentRole)
        {
            await base.OnUpdateAsync(context, currentRole);
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, currentRole, Destination.None, foreignKeys: null, explicitlyRequestedStoreId: -1, gettersOfChanged: null, tableName: "MELDADEX_ApplicationRole");
        }

        Task ICentralUserRolesCommand.UpdateUserRole(IMeldadexTransactionContext context, int userID, int roleID)
        {
            // If the user already has a row, its role is replaced, and the row is then deleted
            // when the new role is 0. So passing roleID 0 removes an existing link: user 5 with
            // role 12, called with 0, is updated to 0 and then deleted. A user with no row gets a
            // new row inserted, even for roleID 0.
            var qrySp = @"IF Exists(select ID from MELDADEX_CentralLoginRole where userID=@userID)
            BEGIN
            Update MELDADEX_CentralLoginRole set UserRoleId=@roleID where userid=@userID;
            DELETE FROM MELDADEX_CentralLoginRole where userid=@userID and userRoleId=0
            END
            Else
            Insert Into MELDADEX_CentralLoginRole(UserID,UserRoleId)Values(@userID,@roleID)";

            return context.Connection.ExecuteAsync(qrySp, new { userID, roleID}, context.Transaction);
        }

        async Task ICentralUserRolesCommand.RefreshUserPrivilegesAsync(IMeldadexTransactionContext context, UserRoleModel userRoleModel)
        {
            // The UPDATE and the SELECT share this join, so both reach the same cashiers: those
            // linked by PosRoleID to this role, and only when the role has PrivilegesType 1.
            var qryJOIN = @"INNER JOIN [MELDADEX_LoginRole] [LR] ON [C].[ID]=[LR].[CashierID]
            INNER JOIN [MELDADEX_ApplicationRole] [AR] ON[LR].[PosRoleID] =[AR].[ID] AND[AR].[PrivilegesType] = 1
            WHERE [AR].[ID] = @ID";

            // Role privileges go through nvarchar and then INT to become the cashier's number. The
            // statement fails if the text is not numeric.
            var qrySp = @"UPDATE C SET [Privileges]=CAST(CAST([AR].Privileges AS nvarchar) AS INT),MaxOverShortAmount=[AR].[MaxOverShortAmount],
            MaxOverShortPercent=[AR].[MaxOverShortPercent],OverShortLimitType=[AR].[OverShortLimitType]
            FROM [Cashier] C " + qryJOIN;

            await context.Connection.ExecuteAsync(qrySp, new { userRoleModel.ID }, context.Transaction);

            var qrySelectCashierViaJoin = $"SELECT C.* FROM [Cashier] [C]" + qryJOIN;

            // Runs after the UPDATE inside the same transaction, so the rows already hold the new
            // values.
            var cashierList =  await context.Connection.QueryAsync<CashierModel>(qrySelectCashierViaJoin, new { userRoleModel.ID }, context.Transaction);

            foreach (var cashier in cashierList)
            {

                // Takes its values from the in-memory role rather than from the updated rows.
                // SyncGuid ties the record to its cashier, and LastUpdated uses local time.
                var privilege = new CashierPrivilegesModel
                {
                    LastUpdated = DateTime.Now,
                    Privileges = Convert.ToInt32(userRoleModel.Privileges),
                    MaxOverShortAmount = userRoleModel.MaxOverShortAmount,
                    MaxOverShortPercent = userRoleModel.MaxOverShortPercent,
                    OverShortLimitType = (int)userRoleModel.OverShortLimitType,
                    SyncGuid = cashier.SyncGuid
                };

                var qrygc = @"SELECT [StoreID] FROM [GlobalCatalog] WHERE [TableName]='Cashier' AND
                    SyncGuid=@SyncGuid";

                var stores = await context.Connection.QueryAsync<int>(qrygc, new { cashier.SyncGuid }, context.Transaction);

                if (cashier.StoreID > 0)
                {
                    // Adds the cashier's own store when it is positive, and Distinct drops
                    // repeats. For example, catalog stores [2,3] with StoreID 3 give [2,3].
                    stores =  stores.Concat(new[] { cashier.StoreID }).Distinct();
                }

                // A cashier that no store holds gets no sync update. The lambda captures a
                // deferred LINQ sequence, so the sequence is re-evaluated each time it is read.
                if (stores.Count() > 0)
                {
                    ((IEntityStoreGroupAssociatedStores)privilege).Stores = () => stores;

                    await _jobs.UpdateSynchronizableEntityAsyncV2(context, privilege, new Destination(0));
                }
            }
        }
    }
}
