/*
 * Adds and removes rows that tie an app ID to a register ID in SQL Server tables through Dapper,
 * running every statement on the connection and transaction carried by the passed context. Most
 * methods choose between two table families by app ID: the MLM_ tables, or the RR_ and MELDADEX_
 * tables. Statements on subscription tables first check sysobjects, so the work is skipped when
 * that table is absent from the database. The class holds only SQL text, so committing or rolling
 * back stays with whoever owns the context.
 */
using Dapper;
using System.Linq;
using System.Threading.Tasks;
using CYVANO.MultiLicensingManager.Models.License;
using CYVANO.MultiLicensingManager.ViewModels;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.License;
using MELDADEX.ProdLicense.Rules;
using System;

namespace CYVANO.MultiLicensingManager.Services
{
    /// <summary>
    /// Holds no per-call state: every method takes the transaction context as an argument and
    /// builds a fresh anonymous parameter object for Dapper.
    /// </summary>
    public sealed class LicensingCommands
    : ILicensingCommands
    {
        /// <summary>
        /// Terminal statements for the MLM family; the T-SQL form "DELETE table WHERE" needs no
        /// FROM keyword.
        /// </summary>
        const string sqlInsertIntoLicensHolder = @"INSERT INTO MLM_AppTerminal(AppID,RegisterId) VALUES (@AppID,@RegisterId)";
        const string sqlDeleteFromLicensHolder = "DELETE MLM_AppTerminal WHERE AppID = @AppID";
        const string sqlDeleteFromLicensHolderByRegister = "DELETE MLM_AppTerminal WHERE AppID = @AppID AND RegisterId=@RegisterId ";

        /// <summary>
        /// Same three terminal statements as above, aimed at RR_AppTerminal for the routed app IDs.
        /// </summary>
        const string sqlInsertIntoMELDADEXLicensHolder = @"INSERT INTO RR_AppTerminal(AppID,RegisterId) VALUES (@AppID,@RegisterId)";
        const string sqlDeleteFromMELDADEXLicensHolder = "DELETE RR_AppTerminal WHERE AppID = @AppID";
        const string sqlDeleteFromMELDADEXLicensHolderByRegister = "DELETE RR_AppTerminal WHERE AppID = @AppID AND RegisterId=@RegisterId ";

        /// <summary>
        /// The link table has one family only, so the two link methods never branch on app ID.
        /// </summary>
        public string sqlDeleteIntoLinkTerminals =
            "DELETE RR_AppLinkTerminal WHERE RegisterId = @RegisterId AND AppID=@AppID";

        public string sqlInsertIntoLinkTerminals =
            "INSERT INTO RR_AppLinkTerminal(AppID,RegisterId,Code,Type,Expiry) VALUES (@AppID,@RegisterId,@Code,@Type,@Expiry)";

        /// <summary>
        /// The IF EXISTS guard makes the batch skip the DELETE instead of raising an error when the
        /// table does not exist.
        /// </summary>
        public string sqlDeleteIntoSubscriptionTerminal =
            @"IF EXISTS(select* from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SubscriptionTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
DELETE MELDADEX_SubscriptionTerminal WHERE RegisterId = @RegisterId AND AppID=@AppID";

        public string sqlDeleteIntoMLMSubscriptionTerminal =
            @"IF EXISTS(select* from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SubscriptionTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
DELETE MLM_SubscriptionTerminal WHERE RegisterId = @RegisterId AND AppID=@AppID";

        public string sqlInsertIntoSubscriptionTerminal =
            @"IF EXISTS(select* from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SubscriptionTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
INSERT INTO MELDADEX_SubscriptionTerminal(SubscriptionID,AppID,RegisterId) VALUES (@SubscriptionID,@AppID,@RegisterId)";

        public string sqlInsertIntoMLMSubscriptionTerminal =
            @"IF EXISTS(select* from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SubscriptionTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
INSERT INTO MLM_SubscriptionTerminal(SubscriptionID,AppID,RegisterId) VALUES (@SubscriptionID,@AppID,@RegisterId)";

        /// <summary>
        /// This text matches sqlDeleteIntoSubscriptionTerminal character for character, so
        /// DeleteSubscriptionHolderAsync and DeleteSubscriptionLicensingHolderAsync send identical
        /// SQL.
        /// </summary>
        public string sqlDeleteSubscriptionTerminals =
            @"IF EXISTS(select* from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_SubscriptionTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
DELETE MELDADEX_SubscriptionTerminal WHERE RegisterId = @RegisterId AND AppID=@AppID";

        public string sqlDeleteMLMSubscriptionTerminals =
            @"IF EXISTS(select* from dbo.sysobjects where id = object_id(N'[dbo].[MLM_SubscriptionTerminal]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
DELETE MLM_SubscriptionTerminal WHERE RegisterId = @RegisterId AND AppID=@AppID";

        /// <summary>
        /// If the guard fails the SELECT never runs, the query returns no rows, and
        /// GetSubscriptionID yields 0.
        /// </summary>
        const string SqlSelectSubscriptionID = @"IF EXISTS(select* from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
SELECT ID FROM MELDADEX_Subscription WHERE Code = @Code And Product_ID=@AppID";

        const string SqlSelectMLMSubscriptionID = @"IF EXISTS(select* from dbo.sysobjects where id = object_id(N'[dbo].[MLM_Subscription]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
SELECT ID FROM MLM_Subscription WHERE Code = @Code And Product_ID=@AppID";

        /// <summary>
        /// The register ID comes from the view model's RecID. Example: AppID 30426 inserts into
        /// RR_AppTerminal, while AppID 30430 inserts into MLM_AppTerminal.
        /// </summary>
        public async Task InsertLicensingHolderAsync(
            IMeldadexTransactionContext context,
            LicenseHolderViewModel licenseHolderModel, int AppID)
        {
            // This three-ID check recurs in each routed terminal and delete method; changing the
            // set means editing all of them together.
            if (AppID == 30425 || AppID == 30426 || AppID == 30427)
            {
                await context.Connection.ExecuteAsync(sqlInsertIntoMELDADEXLicensHolder,
              new { AppID, RegisterId = licenseHolderModel.RecID }, context.Transaction);
            }
            else
            {
                await context.Connection.ExecuteAsync(sqlInsertIntoLicensHolder,
              new { AppID, RegisterId = licenseHolderModel.RecID }, context.Transaction);
            }
        }

        /// <summary>
        /// A positive RegisterId removes only that app and register pair; zero or a negative value
        /// removes every register for the app.
        /// </summary>
        public async Task DeleteLicensingHolderAsync(
            IMeldadexTransactionContext context, int AppID, int RegisterId)
        {
            if (AppID == 30425 || AppID == 30426 || AppID == 30427)
            {
                // Example: (30425, 0) falls to the else branch and clears all RR_AppTerminal rows
                // for 30425, whereas (30425, 12) deletes just register 12.
                if (RegisterId > 0)
                {
                    await context.Connection.ExecuteAsync(sqlDeleteFromMELDADEXLicensHolderByRegister,
                    new
                    {
                        AppID,
                        RegisterId
                    }, context.Transaction);
                }
                else
                {
                    await context.Connection.ExecuteAsync(sqlDeleteFromMELDADEXLicensHolder,
                   new { AppID }, context.Transaction);
                }
            }
            else
            {
                if (RegisterId > 0)
                {
                    await context.Connection.ExecuteAsync(sqlDeleteFromLicensHolderByRegister,
                    new
                    {
                        AppID,
                        RegisterId
                    }, context.Transaction);
                }
                else
                {
                    await context.Connection.ExecuteAsync(sqlDeleteFromLicensHolder,
                   new { AppID }, context.Transaction);
                }
            }
        }

        /// <summary>
        /// Writes one link row per call, copying Code, LicProductType and ExpDate from the product
        /// unchanged; ExpDate is passed as-is, not through GetExpDate.
        /// </summary>
        public async Task InsertLinkLicensingHolderAsync(
            IMeldadexTransactionContext context,
            RRAppKeyModel product, int RegID, int AppID)
        {
            await context.Connection.ExecuteAsync(sqlInsertIntoLinkTerminals,
                new
                {
                    AppID,
                    RegisterId = RegID,
                    product.Code,
                    Type = product.LicProductType,
                    Expiry = product.ExpDate
                }, context.Transaction);
        }

        /// <summary>
        /// Removes every RR_AppLinkTerminal row matching both IDs; a pair with no rows deletes
        /// nothing and raises no error.
        /// </summary>
        public async Task DeleteLinkLicensingHolderAsync(
            IMeldadexTransactionContext context, int AppID, int RegisterID)
        {
            await context.Connection.ExecuteAsync(sqlDeleteIntoLinkTerminals,
                new
                {
                    AppID,
                    RegisterId=RegisterID
                }, context.Transaction);
        }

        public async Task DeleteSubscriptionHolderAsync(
            IMeldadexTransactionContext context, int AppID, int RegisterID)
        {
            // Same routing as the terminal methods: 30425–30427 use the MELDADEX table, all other
            // AppIDs use the MLM table.
            if (AppID == 30425 || AppID == 30426 || AppID == 30427)
            {
                // Clears all subscription rows for the pair, whatever their SubscriptionID.
                await context.Connection.ExecuteAsync(sqlDeleteSubscriptionTerminals,
                    new
                    {
                        AppID,
                        RegisterId = RegisterID
                    }, context.Transaction);
            }
            else
            {
                await context.Connection.ExecuteAsync(sqlDeleteMLMSubscriptionTerminals,
                new
                {
                    AppID,
                    RegisterId = RegisterID
                }, context.Transaction);
            }
        }

        /// <summary>
        /// Maps a missing date to DBNull.Value so that, used as a parameter value, it reaches the
        /// database as SQL NULL instead of a .NET null.
        /// </summary>
        private object GetExpDate(DateTime? expDate)
        {
            if (expDate.HasValue)
            {
                return expDate.Value;
            }

            return DBNull.Value;
        }

        /// <summary>
        /// Routes like DeleteSubscriptionHolderAsync and sends the same statements, so either
        /// method has the same effect.
        /// </summary>
        public async Task DeleteSubscriptionLicensingHolderAsync(
            IMeldadexTransactionContext context, int AppID, int RegisterID)
        {
            if (AppID == 30425 || AppID == 30426 || AppID == 30427)
            {
                await context.Connection.ExecuteAsync(sqlDeleteIntoSubscriptionTerminal,
                    new
                    {
                        AppID,
                        RegisterId = RegisterID
                    }, context.Transaction);
            }
            else
            {
                await context.Connection.ExecuteAsync(sqlDeleteIntoMLMSubscriptionTerminal,
               new
               {
                   AppID,
                   RegisterId = RegisterID
               }, context.Transaction);
            }
        }

        /// <summary>
        /// The app ID written comes from product.ID rather than a separate argument, and
        /// SubscriptionID from product.SubsriptionLicenseID, which callers may look up first with
        /// GetSubscriptionID.
        /// </summary>
        public async Task InsertSubscriptionLicensingHolderAsync(
            IMeldadexTransactionContext context,
            RRAppKeyModel product, int RegisterID)
        {
            // This ID list differs from the 30425–30427 check that the delete methods use. Here
            // the listed IDs write to MLM_SubscriptionTerminal and every other ID, including
            // 30425–30427, writes to MELDADEX_SubscriptionTerminal.
            if (product.ID == 30430 ||
                product.ID == 30431 ||
                product.ID == 30433 ||
                product.ID == 30434 ||
                product.ID == 30435 ||
                product.ID == 30436 ||
                product.ID == 30437)
            {
                // Example: product.ID 30431 lands here in MLM_SubscriptionTerminal, while 30425
                // goes to the else branch and MELDADEX_SubscriptionTerminal.
                await context.Connection.ExecuteAsync(sqlInsertIntoMLMSubscriptionTerminal,
                        new
                        {
                            SubscriptionID = product.SubsriptionLicenseID,
                            AppID = product.ID,
                            RegisterId = RegisterID
                        }, context.Transaction);
            }
            else
            {
                await context.Connection.ExecuteAsync(sqlInsertIntoSubscriptionTerminal,
                        new
                        {
                            SubscriptionID = product.SubsriptionLicenseID,
                            AppID = product.ID,
                            RegisterId = RegisterID
                        }, context.Transaction);
            }
        }

        /// <summary>
        /// The MLM table is used only for the seven listed IDs. Any other AppID is looked up in
        /// MELDADEX_Subscription.
        /// </summary>
        public async Task<int> GetSubscriptionID(IMeldadexTransactionContext context, string code,
            int AppID)
        {
            // Uses the same seven IDs as InsertSubscriptionLicensingHolderAsync, so an ID looked
            // up here is read from the table family that insert writes to.
            if (AppID == 30430 || AppID == 30431 || AppID == 30433 || AppID == 30434 ||
                AppID == 30435 || AppID == 30436 || AppID == 30437)
            {
                // FirstOrDefault gives 0 when no row matches or the guarded table is absent, and
                // takes the first ID the query returns if several rows share the code and app.
                return (await context.Connection.QueryAsync<int>(SqlSelectMLMSubscriptionID,
                new { Code = code, AppID }, context.Transaction)).FirstOrDefault();
            }

            // Example: code "X" with AppID 30425 is read from MELDADEX_Subscription, matching its
            // Product_ID column against the app ID.
            return (await context.Connection.QueryAsync<int>(SqlSelectSubscriptionID,
                new { Code = code, AppID }, context.Transaction)).FirstOrDefault();
        }
    }
}
