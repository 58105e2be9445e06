/*
 * InsertAsync and UpdateAsync are the entry points. Each one stores the caller's transaction
 * context in a field, normalizes the model and writes the Cashier row with ADO.NET commands built
 * by the shared parameter helpers. It then makes sure a MELDADEX_LoginRole row exists for the
 * cashier, builds a login-role payload and passes it, with the cashier, to the distributed
 * operation manager. The payload builders read the stored context, so they only work after an
 * entry point has set it. The SQL writes run through extension methods on the connection string
 * from the factory, while the login-role lookups use the context's connection and transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Cryptographer;
using MELDADEX.Central.Models.Security;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Manager.Services.Data.Security
{
    /// <summary>
    /// Writes cashier rows and their MELDADEX_LoginRole link, and queues both for store
    /// synchronization. The password is encrypted in place on the model for the write and decrypted
    /// back before returning.
    /// </summary>
    public class CashierCommand : CommandsBase<CashierModel>, ICashierCommand
    {
        private IConnectionStringFactory _connectionStringFactory;
        /// <summary>
        /// Set at the start of InsertAsync and UpdateAsync, and read by
        /// Insert_MELDADEX_LoginRoleSync and Update_MELDADEX_LoginRoleSync. It is never cleared, so
        /// it holds the context of the most recent call on this instance.
        /// </summary>
        private IMeldadexTransactionContext _context;
        /// <summary>
        /// Same instance as the one handed to the base constructor; kept here to queue the cashier
        /// together with its login-role payload.
        /// </summary>
        private IDistributedDataOperationManager _jobManager;
        /// <summary>
        /// Used only by the two foreign-key helpers, to turn row IDs into sync GUIDs.
        /// </summary>
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// Supplies the SyncGuid for every new MELDADEX_LoginRole row, through SetUpdateLoginRole.
        /// </summary>
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        private const string SqlSelectLoginRoleByCASHIERID = @"SELECT * FROM MELDADEX_LOGINROLE WHERE CASHIERID=@ID";
        /// <summary>
        /// When StoreManagerID equals this value, the sync payload is built as
        /// MELDADEX_LoginRoleFixedAccess instead of MELDADEX_LoginRoleModel.
        /// </summary>
        private const int FixedManagerRoleID = -91933321;

        /// <summary>
        /// Handed to CommandsBase through the Columns override; the Cashier SQL in this class lists
        /// its own columns and does not read this array.
        /// </summary>
        private string[] columns = new[]
            {
                "Account",
                "UserName",
                "Password",
                "UserPrivileges",
                "SecurityLevel",
                "EmailAddress",
                "SyncGUID"
            };

        public CashierCommand(IDistributedDataOperationManager jobs, IMiscellaneousQueries miscQueries, IConnectionStringFactory connectionStringFactory, ISyncGuidGenerator syncGuidGenerator, IPartialUpdateManager partialUpdateManager) : base(jobs, partialUpdateManager)
        {
            _jobManager = jobs;
            _connectionStringFactory = connectionStringFactory;
            _miscQueries = miscQueries;
            _syncGuidGenerator = syncGuidGenerator;
        }

        /// <summary>
        /// Read by the base class and passed as the table argument when the cashier is queued for
        /// sync.
        /// </summary>
        protected override string TableName
        {
            get { return "Cashier"; }
        }

        protected override string[] Columns
        {
            get { return columns; }
        }

        /// <summary>
        /// Cashier rows are matched by AutoID; Insert rewrites ID to the same value.
        /// </summary>
        protected override string Key
        {
            get { return "AutoID"; }
        }

        /// <summary>
        /// Stamps LastUpdated and PasswordChangedDate, forces HQID to 0 and replaces a null
        /// Telephone with an empty string before writing. Insert creates both the Cashier row and
        /// its login-role row, so the lookup in Insert_MELDADEX_LoginRoleSync finds the new link by
        /// cashier ID. Example: if the identity comes back as 57, model.ID and model.AutoID become
        /// 57, the login row gets CashierID 57, and the payload carries that row's SyncGuid.
        /// </summary>
        async System.Threading.Tasks.Task<CashierModel> ICashierCommand.InsertAsync(IMeldadexTransactionContext context, CashierModel model)
        {
            // Must be set before Insert_MELDADEX_LoginRoleSync runs, because that method queries
            // through it.
            _context = context;
            model.LastUpdated = DateTime.Now;
            model.PasswordChangedDate = DateTime.Now;
            model.HQID = 0; //pass 0 as default HQID
            model.Telephone = model.Telephone ?? string.Empty;
            // A null or empty password is stored as an empty string and never reaches the
            // cryptographer; any other value is stored in encrypted form.
            model.Password = string.IsNullOrEmpty(model.Password) ? string.Empty : Cryptographer.Encrypt(model.Password);
            // Runs synchronously and blocks on the login-role insert; it fills model.ID,
            // model.AutoID and model.LoginRoleID.
            Insert(model, DateTime.Now);

            // Returns null when no login-role row is found for model.ID, and that null is passed
            // on unchanged.
            var loginRole = await Insert_MELDADEX_LoginRoleSync(model);
            await _jobManager.InsertSynchronizableEntityAsyncV2(context, model, MELDADEX.Communication.Core.Models.Destination.None, null, -1, TableName, loginRole);

            // Restores the plain password for the caller; if an earlier step throws, the model
            // keeps the encrypted value.
            model.Password = string.IsNullOrEmpty(model.Password) ? string.Empty : Cryptographer.Decrypt(model.Password);
            return model;
        }

        /// <summary>
        /// The base OnUpdateAsync writes the Cashier row, and then the login-role link is
        /// reconciled. When LoginRoleID, POSRoleID and StoreManagerID are all 0, the link is left
        /// alone and the cashier is queued without a login-role payload. Otherwise the row with
        /// LoginRoleID is updated, a new row is inserted if that update matched nothing, and a
        /// payload is built from the row found by cashier ID.
        /// </summary>
        async System.Threading.Tasks.Task ICashierCommand.UpdateAsync(IMeldadexTransactionContext context, CashierModel model)
        {
            _context = context;
            model.LastUpdated = DateTime.Now;
            model.Telephone = model.Telephone ?? string.Empty;
            model.Password = string.IsNullOrEmpty(model.Password) ? string.Empty : Cryptographer.Encrypt(model.Password);
            await OnUpdateAsync(context, model);

            MELDADEX_LoginRoleModel loginRole = null;
            // With LoginRoleID 0 the UPDATE below targets ID 0; when it changes no row, a new row
            // is inserted and LoginRoleID is set from it.
            if (model.LoginRoleID == 0)
            {
                if (model.POSRoleID != 0 || model.StoreManagerID != 0) //ignore the case that do nothing
                {
                    if (await ModifyMELDADEX_LoginRole(model) == 0)
                    {
                        await InsertMELDADEX_LoginRole(model);
                    }

                    // Uses the insert-style payload, which has no ID, even when the UPDATE matched
                    // an existing row.
                    loginRole = await Insert_MELDADEX_LoginRoleSync(model);
                }
            }
            else
            {
                if (await ModifyMELDADEX_LoginRole(model) == 0)
                {
                    await InsertMELDADEX_LoginRole(model);
                }

                // The payload takes its ID from LoginRoleID, which InsertMELDADEX_LoginRole may
                // have just replaced.
                loginRole = await Update_MELDADEX_LoginRoleSync(model);
            }

            // loginRole is still null when the all-zero case above skipped the link, or when no
            // row was found for the cashier ID; the overload without a payload is then used.
            if (loginRole != null)
            {
                await _jobManager.UpdateSynchronizableEntityAsyncV2(context, model, MELDADEX.Communication.Core.Models.Destination.None, null, -1, null, TableName, loginRole);
            }
            else
            {
                await _jobManager.UpdateSynchronizableEntityAsyncV2(context, model, MELDADEX.Communication.Core.Models.Destination.None, null, -1, null, TableName);
            }

            // Same restoration as in InsertAsync; if anything above throws, the model keeps the
            // encrypted value.
            model.Password = string.IsNullOrEmpty(model.Password) ? string.Empty : Cryptographer.Decrypt(model.Password);
        }

        /// <summary>
        /// Declares the five parameters shared by the login-role INSERT and UPDATE. It must run
        /// before SetUpdateLoginRole, which looks them up by name.
        /// </summary>
        private void AddUpdateLoginRole(SqlCommand cmd)
        {
            cmd.Parameters.AddRange(new[]
            {
                new SqlParameter("@SyncGuid", System.Data.SqlDbType.UniqueIdentifier),
                new SqlParameter("@CashierID", System.Data.SqlDbType.Int),
                new SqlParameter("@PosRoleID", System.Data.SqlDbType.Int),
                new SqlParameter("@ManagerRoleID", System.Data.SqlDbType.Int),
                new SqlParameter("@Lastupdated", System.Data.SqlDbType.DateTime),
            });
        }

        /// <summary>
        /// Each call draws a new SyncGuid, but only the INSERT stores it; the UPDATE text leaves
        /// that column out, so existing rows keep their SyncGuid. CashierID comes from AutoID,
        /// which Insert keeps equal to ID, and Lastupdated is the current time, not the model's.
        /// </summary>
        private void SetUpdateLoginRole(SqlCommand cmd, CashierModel cashier)
        {
            SetParamValue(cmd, "@SyncGuid", _syncGuidGenerator.GenerateSyncGuid(0));
            SetParamValue(cmd, "@CashierID", cashier.AutoID);
            SetParamValue(cmd, "@PosRoleID", cashier.POSRoleID);
            SetParamValue(cmd, "@ManagerRoleID", cashier.StoreManagerID);
            SetParamValue(cmd, "@Lastupdated", DateTime.Now);
        }

        /// <summary>
        /// Returns the number of rows the UPDATE changed; callers compare it with 0 to decide
        /// whether to insert instead. The row is found by LoginRoleID, not by cashier.
        /// </summary>
        private async System.Threading.Tasks.Task<int> ModifyMELDADEX_LoginRole(CashierModel cashier)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"UPDATE MELDADEX_LoginRole SET CashierID=@CashierID, PosRoleID=@PosRoleID, ManagerRoleID=@ManagerRoleID,Lastupdated=@Lastupdated WHERE (ID = @ID) ";
            // @ID is added next to the five shared parameters, so the collection holds all six
            // names the statement uses.
            cmd.Parameters.AddRange(new[]
            {
                new SqlParameter("@ID", System.Data.SqlDbType.Int)
            });
            AddUpdateLoginRole(cmd);

            SetParamValue(cmd, "@ID", cashier.LoginRoleID);
            SetUpdateLoginRole(cmd, cashier);

            return await _connectionStringFactory.GetConnectionString().ExecuteNonQueryAsync(cmd);
        }

        /// <summary>
        /// Reads the stored link by cashier ID through _context and returns null when there is
        /// none. Despite the async signature it runs synchronously, since the Dapper call blocks
        /// and nothing is awaited.
        /// </summary>
        private async System.Threading.Tasks.Task<MELDADEX_LoginRoleModel> Update_MELDADEX_LoginRoleSync(CashierModel cashier)
        {
            MELDADEX_LoginRoleModel result = null;
            var existedLoginRole = _context.Connection.QueryFirstOrDefault<MELDADEX_LoginRoleModel>(SqlSelectLoginRoleByCASHIERID, new
            {
                ID = cashier.ID
            }, _context.Transaction);

            if (existedLoginRole == null) // this condition should never happen in running env.
            {
                return result;
            }


            // When StoreManagerID equals FixedManagerRoleID, the payload type changes; both types
            // are assignable to MELDADEX_LoginRoleModel and receive the same values.
            if (cashier.StoreManagerID != FixedManagerRoleID)
            {
                // SyncGuid is copied from the stored row rather than generated, so the payload
                // carries the same GUID as the existing link row.
                var loginRole = new MELDADEX_LoginRoleModel
                {
                    ID = cashier.LoginRoleID,
                    CashierID = cashier.ID,
                    LastUpdated = DateTime.Now,
                    ManagerRoleID = cashier.StoreManagerID,
                    PosRoleID = cashier.POSRoleID,
                    SyncGuid = existedLoginRole.SyncGuid, //update server side loginRole
                    Stores = cashier.Stores
                };

                result = loginRole;
            }
            else
            {
                var loginRole = new MELDADEX_LoginRoleFixedAccess
                {
                    ID = cashier.LoginRoleID,
                    CashierID = cashier.ID,
                    LastUpdated = DateTime.Now,
                    ManagerRoleID = cashier.StoreManagerID,
                    PosRoleID = cashier.POSRoleID,
                    SyncGuid = existedLoginRole.SyncGuid,
                    Stores = cashier.Stores
                };

                result = loginRole;
            }

            return result;
        }

        /// <summary>
        /// Same as Update_MELDADEX_LoginRoleSync, except the payload carries no ID.
        /// </summary>
        private async System.Threading.Tasks.Task<MELDADEX_LoginRoleModel> Insert_MELDADEX_LoginRoleSync(CashierModel cashier)
        {
            MELDADEX_LoginRoleModel result = null;
            var existedLoginRole = _context.Connection.QueryFirstOrDefault<MELDADEX_LoginRoleModel>(SqlSelectLoginRoleByCASHIERID, new
            {
                ID = cashier.ID
            }, _context.Transaction);

            // A cashier with no link row yields null, and the caller then queues it without a
            // login-role payload.
            if (existedLoginRole == null) // this condition should never happen in running env.
            {
                return result;
            }


            // As in the update variant, the fixed manager role value selects
            // MELDADEX_LoginRoleFixedAccess; LoginRoleID is not copied, so the payload ID keeps
            // its default.
            if (cashier.StoreManagerID != FixedManagerRoleID)
            {
                var loginRole = new MELDADEX_LoginRoleModel
                {
                    CashierID = cashier.ID,
                    LastUpdated = DateTime.Now,
                    ManagerRoleID = cashier.StoreManagerID,
                    PosRoleID = cashier.POSRoleID,
                    SyncGuid = existedLoginRole.SyncGuid, //update server side loginRole
                    Stores = cashier.Stores,
                };

                result = loginRole;
            }
            else
            {
                var loginRole = new MELDADEX_LoginRoleFixedAccess
                {
                    CashierID = cashier.ID,
                    LastUpdated = DateTime.Now,
                    ManagerRoleID = cashier.StoreManagerID,
                    PosRoleID = cashier.POSRoleID,
                    SyncGuid = existedLoginRole.SyncGuid,
                    Stores = cashier.Stores
                };

                result = loginRole;
            }


            return result;
        }

        /// <summary>
        /// Builds a case-insensitive map from the link's foreign-key column names to the sync GUIDs
        /// of the Cashier and MELDADEX_ApplicationRole rows they point to, looking each one up in
        /// turn. Because of the comparer, "cashierid" finds the CashierID entry.
        /// </summary>
        private async System.Threading.Tasks.Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, MELDADEX_LoginRoleModel loginRoleModel)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["CashierID"] = await _miscQueries.GetSyncGuidAsync(context, "Cashier", loginRoleModel.CashierID);
            dict["PosRoleID"] = await _miscQueries.GetSyncGuidAsync(context, "MELDADEX_ApplicationRole", loginRoleModel.PosRoleID);
            dict["ManagerRoleID"] = await _miscQueries.GetSyncGuidAsync(context, "MELDADEX_ApplicationRole", loginRoleModel.ManagerRoleID);
            return dict;
        }

        /// <summary>
        /// Same lookup for a MELDADEX_LoginRoleFullManagerAccess link, but without a ManagerRoleID
        /// entry.
        /// </summary>
        private async System.Threading.Tasks.Task<IDictionary<string, Guid>> GetForeignKeysForFullRoleAccessAsync(IMeldadexTransactionContext context, MELDADEX_LoginRoleFullManagerAccess loginRoleModel)
        {
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase);
            dict["CashierID"] = await _miscQueries.GetSyncGuidAsync(context, "Cashier", loginRoleModel.CashierID);
            dict["PosRoleID"] = await _miscQueries.GetSyncGuidAsync(context, "MELDADEX_ApplicationRole", loginRoleModel.PosRoleID);
            return dict;
        }

        /// <summary>
        /// Inserts a link row for cashier.AutoID with both role IDs and a fresh SyncGuid, then
        /// stores the new identity in cashier.LoginRoleID. The SELECT on SCOPE_IDENTITY returns the
        /// ID assigned in the same batch; if no row comes back, FirstOrDefault sets LoginRoleID to
        /// 0.
        /// </summary>
        public async System.Threading.Tasks.Task InsertMELDADEX_LoginRole(CashierModel cashier)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"INSERT INTO MELDADEX_LoginRole (SyncGuid, CashierID, PosRoleID, ManagerRoleID, Lastupdated ) VALUES (@SyncGuid,@CashierID, @PosRoleID, @ManagerRoleID, @Lastupdated ); SELECT ID FROM MELDADEX_LoginRole WHERE (ID = SCOPE_IDENTITY())";
            AddUpdateLoginRole(cmd);
            SetUpdateLoginRole(cmd, cashier);

            var result = _connectionStringFactory.GetConnectionString().ExecuteQuery<int>(cmd);
            cashier.LoginRoleID = result.FirstOrDefault();
        }

        /// <summary>
        /// Inserts the row with ID 0, then copies the identity into ID in the same batch, so ID
        /// equals AutoID, and returns that identity. Example: identity 57 stores AutoID 57 and ID
        /// 57, and the model's ID and AutoID both become 57. The login-role row is inserted
        /// afterwards by blocking on InsertMELDADEX_LoginRole, which needs AutoID to be set
        /// already.
        /// </summary>
        public void Insert(CashierModel cashier, DateTime timestamp)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"INSERT INTO Cashier ( SyncGuid,ID, HQID,LastUpdated,Number,StoreID,Name,Password,FloorLimit,ReturnLimit,CashDrawerNumber,SecurityLevel,Privileges,EmailAddress,FailedLogonAttempts, MaxOverShortAmount,MaxOverShortPercent,OverShortLimitType,Telephone,PasswordChangedDate,PasswordResetFlag,Inactive,POSTaskpad ) VALUES ( @SyncGuid,0, @HQID,@LastUpdated,@Number,@StoreID,@Name,@Password,@FloorLimit,@ReturnLimit,@CashDrawerNumber,@SecurityLevel,@Privileges,@EmailAddress,@FailedLogonAttempts, @MaxOverShortAmount,@MaxOverShortPercent,@OverShortLimitType,@Telephone,@PasswordChangedDate,@PasswordResetFlag,@Inactive,@POSTaskpad );  DECLARE @CID int = SCOPE_IDENTITY();
            UPDATE Cashier SET ID = @CID  WHERE AutoID = @CID
            SELECT @CID";
            AddUpdateCmdParam(cmd);
            SetUpdateCmdParam(cmd, cashier);
            var AutoID = _connectionStringFactory.GetConnectionString().ExecuteQuery<Int32>(cmd).FirstOrDefault();
            // ID is set through reflection and skipped if CashierModel has no public ID property.
            var idProperty = typeof(CashierModel).GetProperty("ID");
            if (idProperty != null)
            {
                idProperty.SetValue(cashier, AutoID);
            }
            cashier.AutoID = AutoID;

            InsertMELDADEX_LoginRole(cashier).GetAwaiter().GetResult();
        }

        private async System.Threading.Tasks.Task Modify(CashierModel cashier, DateTime timestamp)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = @"UPDATE Cashier SET HQID=@HQID,LastUpdated=@LastUpdated,Number=@Number,StoreID=@StoreID,Name=@Name,Password=@Password,FloorLimit=@FloorLimit,ReturnLimit=@ReturnLimit,CashDrawerNumber=@CashDrawerNumber,SecurityLevel=@SecurityLevel,Privileges=@Privileges,EmailAddress=@EmailAddress,FailedLogonAttempts=@FailedLogonAttempts, MaxOverShortAmount=@MaxOverShortAmount,MaxOverShortPercent=@MaxOverShortPercent,OverShortLimitType=@OverShortLimitType,Telephone=@Telephone,PasswordChangedDate=@PasswordChangedDate,PasswordResetFlag=@PasswordResetFlag,Inactive=@Inactive,POSTaskpad=@POSTaskpad WHERE (AutoID = @ID)";
            cmd.Parameters.AddRange(new[]
            {
                new SqlParameter("@ID", System.Data.SqlDbType.Int)
            });
            AddUpdateCmdParam(cmd);

            SetParamValue(cmd, "@ID", cashier.AutoID);
            SetUpdateCmdParam(cmd, cashier);

            await _connectionStringFactory.GetConnectionString().ExecuteNonQueryAsync(cmd);

            if (await ModifyMELDADEX_LoginRole(cashier) == 0)
            {
                await InsertMELDADEX_LoginRole(cashier);
            }
        }

        /// <summary>
        /// Declares the SQL type, and the size for strings, of every Cashier column the INSERT and
        /// UPDATE use. It must run before SetUpdateCmdParam, whose lookups by name fail for any
        /// parameter not declared here.
        /// </summary>
        private void AddUpdateCmdParam(SqlCommand cmd)
        {
            cmd.Parameters.AddRange(new[]
            {
                new SqlParameter("@SyncGuid", System.Data.SqlDbType.UniqueIdentifier),
                new SqlParameter("@HQID", System.Data.SqlDbType.Int),
                new SqlParameter("@LastUpdated", System.Data.SqlDbType.DateTime),
                new SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 50),
                new SqlParameter("@StoreID", System.Data.SqlDbType.Int),
                new SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50),
                new SqlParameter("@Password", System.Data.SqlDbType.NVarChar, 512),
                new SqlParameter("@FloorLimit", System.Data.SqlDbType.Money),
                new SqlParameter("@ReturnLimit", System.Data.SqlDbType.Money),
                new SqlParameter("@CashDrawerNumber", System.Data.SqlDbType.SmallInt),
                new SqlParameter("@SecurityLevel", System.Data.SqlDbType.SmallInt),
                new SqlParameter("@Privileges", System.Data.SqlDbType.Int),
                new SqlParameter("@EmailAddress", System.Data.SqlDbType.NVarChar, 255),
                new SqlParameter("@FailedLogonAttempts", System.Data.SqlDbType.Int),
                new SqlParameter("@MaxOverShortAmount", System.Data.SqlDbType.Money),
                new SqlParameter("@MaxOverShortPercent", System.Data.SqlDbType.Float),
                new SqlParameter("@OverShortLimitType", System.Data.SqlDbType.Int),
                new SqlParameter("@Telephone", System.Data.SqlDbType.NVarChar, 30),
                new SqlParameter("@PasswordChangedDate", System.Data.SqlDbType.DateTime),
                new SqlParameter("@PasswordResetFlag", System.Data.SqlDbType.Bit),
                new SqlParameter("@Inactive", System.Data.SqlDbType.Bit),
                new SqlParameter("@POSTaskpad", System.Data.SqlDbType.Int),
            });
        }

        /// <summary>
        /// LastUpdated is always the current time, not model.LastUpdated; Telephone is coalesced
        /// again so direct callers of Insert never pass null for it.
        /// </summary>
        private void SetUpdateCmdParam(SqlCommand cmd, CashierModel cashier)
        {
            SetParamValue(cmd, "@SyncGuid", cashier.SyncGuid);
            SetParamValue(cmd, "@HQID", cashier.HQID);
            SetParamValue(cmd, "@LastUpdated", DateTime.Now);
            SetParamValue(cmd, "@Number", cashier.Number);
            SetParamValue(cmd, "@StoreID", cashier.StoreID);
            SetParamValue(cmd, "@Name", cashier.Name);
            SetParamValue(cmd, "@Password", cashier.Password);
            SetParamValue(cmd, "@FloorLimit", cashier.FloorLimit);
            SetParamValue(cmd, "@ReturnLimit", cashier.ReturnLimit);
            SetParamValue(cmd, "@CashDrawerNumber", cashier.CashDrawerNumber);
            SetParamValue(cmd, "@SecurityLevel", cashier.SecurityLevel);
            SetParamValue(cmd, "@Privileges", cashier.Privileges);
            SetParamValue(cmd, "@EmailAddress", cashier.EmailAddress);
            SetParamValue(cmd, "@FailedLogonAttempts", cashier.FailedLogonAttempts);
            SetParamValue(cmd, "@MaxOverShortAmount", cashier.MaxOverShortAmount);
            SetParamValue(cmd, "@MaxOverShortPercent", cashier.MaxOverShortPercent);
            SetParamValue(cmd, "@OverShortLimitType", cashier.OverShortLimitType);
            SetParamValue(cmd, "@Telephone", cashier.Telephone ?? string.Empty);
            SetParamValue(cmd, "@PasswordChangedDate", cashier.PasswordChangedDate);
            SetParamValue(cmd, "@PasswordResetFlag", cashier.PasswordResetFlag);
            SetParamValue(cmd, "@Inactive", cashier.Inactive);
            SetParamValue(cmd, "@POSTaskpad", cashier.POSTaskpad);
        }

        /// <summary>
        /// Assigns by parameter name; an unknown name throws from the parameter collection, and a
        /// null value is set as null, not as DBNull.Value.
        /// </summary>
        private void SetParamValue(SqlCommand command, string column, object value)
        {
            command.Parameters[column].Value = value;
        }
    }
}
