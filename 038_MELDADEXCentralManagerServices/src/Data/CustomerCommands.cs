/*
 * Saves customer records through Dapper on the caller's connection and transaction, and queues
 * each insert or update for replication to the global catalog through the distributed data
 * operation manager. An insert writes the Customer row, then its aliases and shipping addresses,
 * and rewrites the customer row whenever a primary address is saved. It then resolves sync GUIDs
 * for four foreign keys and queues the insert. An update loads the stored row, writes only the
 * columns that changed, inserts, updates or deletes child rows according to their flags, and
 * queues the change. Other methods mirror a customer into a linked AR_Account row and move an
 * account number across linked tables; none of them commits or rolls back the transaction.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.AppData;
using MELDADEX.Central.Models.Customer;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Communication.Core.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>
    /// The interface is implemented explicitly, so these members can be called only through an
    /// ICustomerCommands reference, not through a CustomerCommands variable.
    /// </summary>
    public sealed class CustomerCommands : ICustomerCommands
    {
        /// <summary>
        /// Compares the stored customer row with the incoming model; the resulting getters drive
        /// both the partial UPDATE and the replicated change set.
        /// </summary>
        private readonly IPartialUpdateManager _partialUpdateManager;
        /// <summary>
        /// Queues inserted and updated customers, with their foreign-key GUIDs and child rows, for
        /// replication.
        /// </summary>
        private readonly IDistributedDataOperationManager _jobs;
        /// <summary>
        /// Resolves the SyncGuid of each row a customer refers to by integer ID, for the
        /// foreign-key map.
        /// </summary>
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// Writers for the alias and shipping-address child rows; they are set only in the
        /// constructor.
        /// </summary>
        private ICustomerAliasCommands _customerAliasCommands;
        private IShippingAddressCommands _shippingAddressCommands;
        /// <summary>
        /// Reads the account group whose defaults (credit limit, terms, finance charge, manager,
        /// statement type) are copied onto a new AR account.
        /// </summary>
        private const string sqlGetAccountGroup = "SELECT * FROM AR_ACCOUNTGROUP WHERE ID=@ID";

        /// <summary>
        /// Rewrites only the descriptive, custom and ApplicationMethod columns, so GroupID,
        /// CreditLimit, PayTermsID and the other values set at insert keep their stored values.
        /// </summary>
        private const string sqlUpdateARAccount = @"UPDATE       AR_Account
SET                Number = @Number, Title = @Title,Name=@Name, FirstName = @FirstName, LastName = @LastName, Company = @Company, Address1 = @Address1, Address2 = @Address2,State = @State,City = @City, Zip = @Zip, Country = @Country, 
                         PhoneNumber = @PhoneNumber, FaxNumber = @FaxNumber, EMail = @Email, CustomCode1 = @CustomCode1, CustomText1 = @CustomText1,  
                         Notes = @Notes, CustomCode2 = @CustomCode2, CustomCode3 = @CustomCode3, CustomCode4 = @CustomCode4, CustomCode5 = @CustomCode5, CustomText2 = @CustomText2, 
                         CustomText3 = @CustomText3, CustomText4 = @CustomText4, CustomText5 = @CustomText5, CustomDate1 = @CustomDate1, CustomDate2 = @CustomDate2, CustomDate3 = @CustomDate3, 
                         CustomDate4 = @CustomDate4, CustomDate5 = @CustomDate5, CustomNumber1 = @CustomNumber1, CustomNumber2 = @CustomNumber2, CustomNumber3 = @CustomNumber3, CustomNumber4 = @CustomNumber4, CustomNumber5 = @CustomNumber5, ApplicationMethod = @ApplicationMethod
WHERE        (ID = @ID)";

        /// <summary>
        /// The trailing SELECT returns the new identity in the same batch, so one
        /// ExecuteScalarAsync call both inserts the row and yields its ID.
        /// </summary>
        private const string sqlInsertARAccount = @"INSERT INTO AR_Account
                         (Title, FirstName, LastName, Company, Zip, Country, PhoneNumber, FaxNumber, CustomText1, Notes, Number, CreditLimit, EMail, City, Address1, Address2,State,CustomCode1, Picture, CustomText2, CustomText3, 
                         CustomText4, CustomText5, CustomDate1, CustomDate2, CustomDate3, CustomDate4, CustomDate5, CustomCode2, CustomCode3, CustomCode4, CustomCode5, Name, GroupID, PayTermsID, FinChargeID,ManagerID, 
                         StatementType, StatementDelivery, StatementAddress, CustomNumber1, CustomNumber2, CustomNumber3, CustomNumber4, CustomNumber5, ApplicationMethod)
VALUES        (@Title,@FirstName,@LastName,@Company,@Zip,@Country,@PhoneNumber,@FaxNumber,@CustomText1,@Notes,@Number,@CreditLimit,@EMail,@City,@Address1,@Address2,@State,@CustomCode1,@Picture,@CustomText2,@CustomText3,
@CustomText4,@CustomText5,@CustomDate1,@CustomDate2,@CustomDate3,@CustomDate4,@CustomDate5,@CustomCode2,@CustomCode3,@CustomCode4,@CustomCode5,@Name,@GroupID,@PayTermsID,@FinChargeID,@ManagerID,
@StatementType,@StatementDelivery,@StatementAddress,@CustomNumber1,@CustomNumber2,@CustomNumber3,@CustomNumber4,@CustomNumber5,@ApplicationMethod);          
                             SELECT        ID
                              FROM            AR_Account
                              WHERE        (ID = SCOPE_IDENTITY())";

        /// <summary>
        /// Ties an AR account to a source entity by LinkID, LinkType and store; a customer link
        /// uses the customer's AutoID.
        /// </summary>
        private const string sqlInsertARLink = @"INSERT INTO AR_AccountLink
                         (LinkID, LinkType, AccountID,StoreID)
        VALUES  (@LinkID,@LinkType,@AccountID,@StoreID)";

        /// <summary>
        /// Counts the links on an account; more than one means several entities share it.
        /// </summary>
        private const string sqlCountARLink = @"Select COUNT(1) FROM AR_AccountLink WHERE AccountID = @AccountID";

        /// <summary>
        /// Inserts with ID 0, captures the identity, then sets ID to that value on the row whose
        /// AutoID matches, so ID and AutoID are equal for customers created here. Example: identity
        /// 512 gives AutoID 512 and ID 512, and 512 is returned.
        /// </summary>
        private const string SqlInsertCustomer = @"
            INSERT INTO Customer (ID, AccountNumber, AccountTypeID, Address2, AssessFinanceCharges, Company, Country, CustomDate1, CustomDate2, CustomDate3, CustomDate4, CustomDate5, CustomNumber1, CustomNumber2, CustomNumber3, CustomNumber4, CustomNumber5, CustomText1, CustomText2, CustomText3, CustomText4, CustomText5, GlobalCustomer, HQID, LastStartingDate, LastClosingDate, LastUpdated, LimitPurchase, LastClosingBalance, PrimaryShipToID, State, StoreID, LayawayCustomer, Employee, FirstName, LastName, Address, City, Zip, AccountBalance, CreditLimit, TotalSales, AccountOpened, LastVisit, TotalVisits, TotalSavings, CurrentDiscount, PriceLevel, TaxExempt, Notes, Title, EmailAddress, TaxNumber, PictureName, DefaultShippingServiceID, PhoneNumber, FaxNumber, CashierID, SalesRepID, Vouchers,SyncGuid)
            VALUES (0, @AccountNumber, @AccountTypeID, @Address2, @AssessFinanceCharges, @Company, @Country, @CustomDate1, @CustomDate2, @CustomDate3, @CustomDate4, @CustomDate5, @CustomNumber1, @CustomNumber2, @CustomNumber3, @CustomNumber4, @CustomNumber5, @CustomText1, @CustomText2, @CustomText3, @CustomText4, @CustomText5, @GlobalCustomer, @HQID, @LastStartingDate, @LastClosingDate, @LastUpdated, @LimitPurchase, @LastClosingBalance, @PrimaryShipToID, @State, @StoreID, @LayawayCustomer, @Employee, @FirstName, @LastName, @Address, @City, @Zip, @AccountBalance, @CreditLimit, @TotalSales, @AccountOpened, @LastVisit, @TotalVisits, @TotalSavings, @CurrentDiscount, @PriceLevel, @TaxExempt, @Notes, @Title, @EmailAddress, @TaxNumber, @PictureName, @DefaultShippingServiceID, @PhoneNumber, @FaxNumber, @CashierID, @SalesRepID, @Vouchers,@SyncGuid)
            
            DECLARE @CID int = SCOPE_IDENTITY();

            UPDATE Customer SET ID = @CID  WHERE AutoID = @CID
            
            SELECT @CID";

        /// <summary>
        /// Rewrites every column except ID and SyncGuid on the row matched by AutoID. It is used
        /// after a primary shipping address is saved, so the whole model, including
        /// PrimaryShipToID, is written back.
        /// </summary>
        private const string SqlUpdateCustomer = @"
            UPDATE Customer SET
                AccountNumber = @AccountNumber,
                AccountTypeID = @AccountTypeID,
                Address2 = @Address2,
                AssessFinanceCharges = @AssessFinanceCharges,
                Company = @Company,
                Country = @Country,
                CustomDate1 = @CustomDate1,
                CustomDate2 = @CustomDate2,
                CustomDate3 = @CustomDate3,
                CustomDate4 = @CustomDate4,
                CustomDate5 = @CustomDate5,
                CustomNumber1 = @CustomNumber1,
                CustomNumber2 = @CustomNumber2,
                CustomNumber3 = @CustomNumber3,
                CustomNumber4 = @CustomNumber4,
                CustomNumber5 = @CustomNumber5,
                CustomText1 = @CustomText1,
                CustomText2 = @CustomText2,
                CustomText3 = @CustomText3,
                CustomText4 = @CustomText4,
                CustomText5 = @CustomText5,
                GlobalCustomer = @GlobalCustomer,
                HQID = @HQID,
                LastStartingDate = @LastStartingDate,
                LastClosingDate = @LastClosingDate,
                LastUpdated = @LastUpdated,
                LimitPurchase = @LimitPurchase,
                LastClosingBalance = @LastClosingBalance,
                PrimaryShipToID = @PrimaryShipToID,
                State = @State,
                StoreID = @StoreID,
                LayawayCustomer = @LayawayCustomer,
                Employee = @Employee,
                FirstName = @FirstName,
                LastName = @LastName,
                Address = @Address,
                City = @City,
                Zip = @Zip,
                AccountBalance = @AccountBalance,
                CreditLimit = @CreditLimit,
                TotalSales = @TotalSales,
                AccountOpened = @AccountOpened,
                LastVisit = @LastVisit,
                TotalVisits = @TotalVisits,
                TotalSavings = @TotalSavings,
                CurrentDiscount = @CurrentDiscount,
                PriceLevel = @PriceLevel,
                TaxExempt = @TaxExempt,
                Notes = @Notes,
                Title = @Title,
                EmailAddress = @EmailAddress,
                TaxNumber = @TaxNumber,
                PictureName = @PictureName,
                DefaultShippingServiceID = @DefaultShippingServiceID,
                PhoneNumber = @PhoneNumber,
                FaxNumber = @FaxNumber,
                CashierID = @CashierID,
                SalesRepID = @SalesRepID,
                Vouchers = @Vouchers
            WHERE AutoID = @AutoID
        ";

        /// <summary>
        /// All five dependencies are injected; none is checked for null here.
        /// </summary>
        public CustomerCommands(IDistributedDataOperationManager jobs,
            IMiscellaneousQueries miscQueries,
            ICustomerAliasCommands customerAliasCommands,
            IShippingAddressCommands shippingAddressCommands,
            IPartialUpdateManager partialUpdateManager)
        {
            _jobs = jobs;
            _miscQueries = miscQueries;
            _customerAliasCommands = customerAliasCommands;
            _shippingAddressCommands = shippingAddressCommands;
            _partialUpdateManager = partialUpdateManager;
        }

        /// <summary>
        /// Inserts the customer, then its children, resolves foreign keys and queues replication,
        /// all inside the caller's transaction, and returns the same model with its IDs filled in.
        /// </summary>
        async Task<CustomerModel> ICustomerCommands.InsertCustomerAsync(IMeldadexTransactionContext context, CustomerModel customer)
        {
            // The batch yields the new identity; if no row comes back, FirstOrDefault gives 0.
            IEnumerable<int> ids = await context.Connection.QueryAsync<int>(SqlInsertCustomer, customer, context.Transaction);

            // Both keys are set before the children are written, because addresses use AutoID as
            // their CustomerID and the later full-row update matches on AutoID.
            customer.ID = customer.AutoID = ids.FirstOrDefault();


            // A null or empty alias collection skips this step.
            if (customer.CustomerAliasCollection != null && customer.CustomerAliasCollection.Any())
            {
                foreach (var collection in customer.CustomerAliasCollection)
                {
                    // Each alias is stamped with the customer's account number before it is
                    // inserted.
                    collection.AccountNumber = customer.AccountNumber;
                    await _customerAliasCommands.InsertAsync(context, collection);
                }
            }

            if (customer.ShippingAddressCollection != null && customer.ShippingAddressCollection.Any())
            {
                foreach (var shippintAddress in customer.ShippingAddressCollection)
                {
                    // Every new address gets the current local time and the new customer's AutoID
                    // as its owner.
                    shippintAddress.LastUpdated = DateTime.Now;
                    shippintAddress.CustomerID = customer.AutoID;
                    await _shippingAddressCommands.InsertAsync(context, shippintAddress);
                    // PrimaryShipToID takes the address's ID as it stands after InsertAsync. If
                    // several addresses are marked primary, the customer row is rewritten for each
                    // and the last one wins.
                    if (shippintAddress.IsPrimary)
                    {
                        customer.PrimaryShipToID = shippintAddress.ID;
                        // A full-row rewrite, not a partial update, so every column is written
                        // from the model.
                        await context.Connection.ExecuteAsync(SqlUpdateCustomer, customer, context.Transaction);
                    }
                }
            }

            // Resolved after the children are saved, so PrimaryShipToID maps to the primary
            // address just inserted.
            var foreignKeys = await GetForeignKeysAsync(context, customer);

            // Queues the new customer and its foreign-key GUIDs for the global catalog.
            await _jobs.InsertSynchronizableEntityAsyncV2(context, customer, Destination.GlobalCatalog,
                foreignKeys);
            return customer;
        }

        /// <summary>
        /// Applies a partial update of the customer row, syncs alias and shipping-address children
        /// by their flags, then queues the change with the changed-field getters and the current
        /// child rows.
        /// </summary>
        async Task ICustomerCommands.UpdateCustomerAsync(IMeldadexTransactionContext context, CustomerModel customer)
        {
            const string query = @"SELECT * FROM CUSTOMER WHERE AutoID=@AutoID";
            // Collects the child rows sent with the replicated update.
            var lParameters = new List<object>();

            // The incoming model supplies @AutoID, so the stored row is looked up by the caller's
            // AutoID.
            var existingCustomer = await context.Connection.QueryFirstOrDefaultAsync<CustomerModel>(query, customer, transaction: context.Transaction);
            // If no stored row exists, nothing is written, no children are touched and nothing is
            // queued.
            if (existingCustomer == null) return;


            // changedFields holds getters for the properties that differ between the stored and
            // incoming customer; updatedFields narrows them to the properties the user updated.
            var changedFields = _partialUpdateManager.GetGettersOfTheChangedFields(existingCustomer, customer);
            var updatedFields = changedFields.GetUserUpdatedProperties(customer);

            // updatedFields only decides whether an UPDATE runs; the SET clause itself is
            // generated from changedFields.
            if (updatedFields.Count > 0)
            {
                if (updatedFields.ContainsKey("AutoID")) updatedFields.Remove("AutoID");
                string updateQuery = "UPDATE CUSTOMER SET " + changedFields.GenerateUpdateSql() + " WHERE AutoID=@AutoID";

                // The incoming model binds every parameter the generated SET clause names, plus
                // @AutoID for the WHERE.
                await context.Connection.ExecuteAsync(updateQuery, customer, transaction: context.Transaction);
            }
            #region Update updatedFiels with CustomerAliasCollection
            if (customer.CustomerAliasCollection != null && customer.CustomerAliasCollection.Any())
            {
                // Aliases whose IsNotNew is false are treated as new and inserted with the
                // customer's account number.
                var addingAliases = customer.CustomerAliasCollection.Where(x => !x.IsNotNew);
                foreach (var collection in addingAliases)
                {
                    collection.AccountNumber = customer.AccountNumber;
                    await _customerAliasCommands.InsertAsync(context, collection);
                }

                // Aliases flagged IsUpdating are rewritten, also stamped with the current account
                // number.
                var updatingAliases = customer.CustomerAliasCollection.Where(x => x.IsUpdating);
                foreach (var updatingAlias in updatingAliases)
                {
                    updatingAlias.AccountNumber = customer.AccountNumber;
                    await _customerAliasCommands.UpdateAsync(context, updatingAlias);
                }
            }
            #endregion
            #region Update shippingAddress
            if (customer.ShippingAddressCollection != null && customer.ShippingAddressCollection.Any())
            {
                // An AutoID of 0 marks an address that has not been saved yet.
                var insertedNewItems = customer.ShippingAddressCollection.Where(x => x.AutoID == 0);
                foreach (var shippintAddress in insertedNewItems)
                {
                    shippintAddress.LastUpdated = DateTime.Now;
                    shippintAddress.CustomerID = customer.AutoID;
                    await _shippingAddressCommands.InsertAsync(context, shippintAddress);
                    // As on insert, a primary address triggers a full-row rewrite of the customer
                    // with the new PrimaryShipToID.
                    if (shippintAddress.IsPrimary)
                    {
                        customer.PrimaryShipToID = shippintAddress.ID;
                        await context.Connection.ExecuteAsync(SqlUpdateCustomer, customer, context.Transaction);
                    }
                }

                // Addresses flagged IsUpdating are saved with a fresh LastUpdated, and a primary
                // one rewrites the customer row again.
                var nonDeletedItems = customer.ShippingAddressCollection.Where(x => x.IsUpdating);
                foreach (var shippintAddress in nonDeletedItems)
                {
                    shippintAddress.LastUpdated = DateTime.Now;
                    await _shippingAddressCommands.UpdateAsync(context, shippintAddress);

                    if (shippintAddress.IsPrimary)
                    {
                        customer.PrimaryShipToID = shippintAddress.ID;
                        await context.Connection.ExecuteAsync(SqlUpdateCustomer, customer, context.Transaction);
                    }
                }

                // Only addresses that already have a stored row (AutoID > 0) and are flagged
                // IsDeleted are deleted.
                var deletedItems = customer.ShippingAddressCollection.Where(x => x.AutoID > 0 && x.IsDeleted);
                foreach (var shippintAddress in deletedItems)
                {
                    await _shippingAddressCommands.DeleteAsync(context, shippintAddress);
                }
            }
            #endregion

            // Resolved after the child writes, so PrimaryShipToID reflects any primary address
            // saved above.
            var foreignKeys = await GetForeignKeysAsync(context, customer);

            // A null collection adds nothing to the replicated payload.
            // Deleted addresses are left out of the replicated payload.
            if (customer.ShippingAddressCollection != null)
                lParameters.AddRange(customer.ShippingAddressCollection.Where(x => !x.IsDeleted));

            // Every alias is sent with the payload whatever its flags, each stamped with the
            // customer's current account number.
            if (customer.CustomerAliasCollection != null)
            {
                foreach (var alias in customer.CustomerAliasCollection)
                {
                    alias.AccountNumber = customer.AccountNumber;
                }

                lParameters.AddRange(customer.CustomerAliasCollection);
            }
            // Passing changedFields lets the replicated update carry the same set of changed
            // columns that was written locally.
            await _jobs.UpdateSynchronizableEntityAsyncV2(context, customer, Destination.GlobalCatalog,
                foreignKeys, gettersOfChanged: changedFields, parameters: lParameters.ToArray());
        }

        /// <summary>
        /// Builds a case-insensitive map from each foreign-key column name to the SyncGuid of the
        /// row it points to, for the replication jobs. The four lookups run one after another on
        /// the same transaction.
        /// </summary>
        private async Task<IDictionary<string, Guid>> GetForeignKeysAsync(IMeldadexTransactionContext context, CustomerModel customer)
        {
            // With the case-insensitive comparer, a consumer can look up "cashierid" or
            // "CashierID" and get the same entry.
            var dict = new Dictionary<string, Guid>(StringComparer.InvariantCultureIgnoreCase)
            {
                ["CashierID"] = await _miscQueries.GetSyncGuidAsync(context, "Cashier", customer.CashierID),
                ["SalesRepID"] = await _miscQueries.GetSyncGuidAsync(context, "SalesRep", customer.SalesRepID),
                ["DefaultShippingServiceID"] = await _miscQueries.GetSyncGuidAsync(context, "ShippingService", customer.DefaultShippingServiceID),
                ["PrimaryShipToID"] = await _miscQueries.GetSyncGuidAsync(context, "ShipTo", customer.PrimaryShipToID)
            };
            return dict;
        }

        /// <summary>
        /// Creates an AR_Account row for the customer, filled with group defaults when the
        /// configured group exists, and links it to the customer's AutoID and store through
        /// AR_AccountLink.
        /// </summary>
        async Task ICustomerCommands.InsertARAccountRecordAsync(IMeldadexTransactionContext context, CustomerModel customer)
        {
            // Copies contact and custom fields only; the group-derived fields are filled below.
            var account = CopyCustomerRecordToAccount(customer);

            const string defaultGroupQ = "SELECT [TEXT] FROM RR_APPDATA WHERE ID = 101100001";
            // The setting is a colon-separated string; its first token is read as the default
            // group ID.
            string appDataVal = await context.Connection.ExecuteScalarAsync<string>(defaultGroupQ, transaction: context.Transaction);

            // If the setting is missing or blank, the account is inserted without GroupID or any
            // group defaults.
            if (!string.IsNullOrWhiteSpace(appDataVal))
            {
                // Split always returns at least one element, so tokens[0] exists. Example: "7:…"
                // gives groupID 7, and a non-numeric first token leaves groupID at 0.
                string[] tokens = appDataVal.Split(':');

                int groupID = 0;
                if (tokens.Length > 0)
                {
                    Int32.TryParse(tokens[0], out groupID);
                }

                // GroupID is assigned even when the lookup below finds no matching group.
                account.GroupID = groupID;
                var group = await context.Connection.QueryFirstOrDefaultAsync<AR_AccountGroupModel>(sqlGetAccountGroup, new
                {
                    ID = groupID
                }, transaction: context.Transaction);

                // The group's defaults are copied only when the group row exists; otherwise those
                // fields keep the model's defaults.
                if (group != null)
                {
                    account.CreditLimit = group.CreditLimit;
                    account.PayTermsID = group.PayTermsID;
                    account.FinChargeID = group.FinChargeID;
                    account.ManagerID = group.ManagerID;
                    // The group's ApplicationMethod is narrowed to a byte for the account column.
                    account.ApplicationMethod = (byte)group.ApplicationMethod;
                    int appDays = 0;
                    if (tokens.Length > 5)
                    {
                        Int32.TryParse(tokens[5], out appDays);
                    }
                    account.StatementType = group.StatementType;
                    // Statement delivery and the credit-limit check are fixed values here, not
                    // taken from the group.
                    account.StatementDelivery = (byte)StatementDeliveryMethod.Print;
                    account.Type = (AccountType)AccountType.NoAccount;
                    account.BillingAccount = 0;
                    account.CreditLimitCheck = (byte)CreditLimitCheckType.NoCreditLimit;
                }
            }
            // insert AR_ACCOUNT
            account.ID = await context.Connection.ExecuteScalarAsync<int>(sqlInsertARAccount, account, transaction: context.Transaction);
            // insert AR_LINK
            await context.Connection.ExecuteAsync(sqlInsertARLink, new
            {
                LinkID = customer.AutoID,
                LinkType = AR_AccountAlias.NoAccountCustomer,
                AccountID = account.ID,
                StoreID = customer.StoreID
            }, transaction: context.Transaction);
        }

        /// <summary>
        /// Maps customer fields onto a new AR account model. Name is "First Last"; for example
        /// "Ann" and "Lee" give "Ann Lee", and a null first name gives " Lee". The e-mail address
        /// is used both as EMail and as StatementAddress.
        /// </summary>
        private AR_AccountModel CopyCustomerRecordToAccount(CustomerModel customer)
        {
            return new AR_AccountModel
            {
                Title = customer.Title,
                FirstName = customer.FirstName,
                LastName = customer.LastName,
                Company = customer.Company,
                Zip = customer.Zip,
                Country = customer.Country,
                PhoneNumber = customer.PhoneNumber,
                FaxNumber = customer.FaxNumber,
                CustomText1 = customer.CustomText1,
                Notes = customer.Notes,
                Number = customer.AccountNumber,
                EMail = customer.EmailAddress,
                City = customer.City,
                Address1 = customer.Address,
                Address2 = customer.Address2,
                State = customer.State,
                CustomText2 = customer.CustomText2,
                CustomText3 = customer.CustomText3,
                CustomText4 = customer.CustomText4,
                CustomText5 = customer.CustomText5,
                CustomNumber1 = customer.CustomNumber1,
                CustomNumber2 = customer.CustomNumber2,
                CustomNumber3 = customer.CustomNumber3,
                CustomNumber4 = customer.CustomNumber4,
                CustomNumber5 = customer.CustomNumber5,
                CustomDate1 = customer.CustomDate1,
                CustomDate2 = customer.CustomDate2,
                CustomDate3 = customer.CustomDate3,
                CustomDate4 = customer.CustomDate4,
                CustomDate5 = customer.CustomDate5,
                Name = string.Format("{0} {1}", customer.FirstName, customer.LastName),
                StatementAddress = customer.EmailAddress,
            };
        }
        // this function updates the corresponding AR_Account record of the given customer
        async Task ICustomerCommands.UpdateARAccountRecordAsync(IMeldadexTransactionContext context, CustomerModel customer, int accountID)
        {
            // if the account (accountID) has more than one link this AR_ACCOUNT is shared across multiple stores. So do not update the details
            int iLinks = await context.Connection.ExecuteScalarAsync<int>(sqlCountARLink, new
            {
                AccountID = accountID,

            }, transaction: context.Transaction);

            // A count of 0 or 1 goes on to update, so an account with no link is still updated.
            if (iLinks > 1)
            {
                // Awaiting an already completed task has no effect; the method just returns
                // without writing.
                await Task.FromResult(0);
                return;
            }


            // The account is rebuilt from the customer, and its ID is set so the UPDATE's WHERE
            // clause matches the given account.
            var account = CopyCustomerRecordToAccount(customer);
            account.ID = accountID;
            // update AR_ACCOUNT
            await context.Connection.ExecuteAsync(sqlUpdateARAccount, account, transaction: context.Transaction);

            // As above, this await only completes at once before returning.
            await Task.FromResult(0);
            return;
        }

        /// <summary>
        /// Replaces one account number with another in AR_Account, CustomerAlias and COUPON, and
        /// also in five loyalty tables when those tables exist. All statements run as one batch
        /// inside the caller's transaction. The Customer table itself is not changed here.
        /// </summary>
        async Task ICustomerCommands.UpdateAccouontNumberOfLinkedEntities(IMeldadexTransactionContext context, string accountNumber, string newAccountNumber)
        {
            // Each statement matches rows on the old number and writes the new one.
            string sqlGetCustomerLinks = @"UPDATE AR_Account SET Number=@NewAccountNumber WHERE Number=@AccountNumber;
            UPDATE CustomerAlias SET AccountNumber=@NewAccountNumber WHERE AccountNumber=@AccountNumber; 
            UPDATE COUPON SET AccountNumber=@NewAccountNumber WHERE AccountNumber=@AccountNumber;";

            // Appended only when the existence check below finds the loyalty table.
            string sqlLoyaltyLinks = @"UPDATE RHL_CustomerGroupEntry SET AccountNumber=@NewAccountNumber WHERE AccountNumber=@AccountNumber;            
            UPDATE RHL_PointsHistory SET AccountNumber=@NewAccountNumber WHERE AccountNumber=@AccountNumber;            
            UPDATE RHL_PointsTotal SET AccountNumber=@NewAccountNumber WHERE AccountNumber=@AccountNumber;            
            UPDATE RHL_LoyaltyBatch SET AccountNumber=@NewAccountNumber WHERE AccountNumber=@AccountNumber;
            UPDATE RHL_LoyaltyReports SET AccountNumber=@NewAccountNumber WHERE AccountNumber=@AccountNumber;";

            // The presence of RHL_CustomerGroupEntry as a base table is taken as the sign that all
            // five loyalty tables exist.
            var checkQuery = "SELECT COUNT(*) FROM [INFORMATION_SCHEMA].[TABLES] " +
                "WHERE TABLE_NAME='RHL_CustomerGroupEntry' AND TABLE_TYPE='BASE TABLE'";


            // The scalar comes back as an object and is converted to an int count.
            var tableCount = Convert.ToInt32(await context.Connection.ExecuteScalarAsync(
                checkQuery,
                new { },
                transaction: context.Transaction
                ));

            // With no such table, only the three core tables are updated.
            if (tableCount > 0)
                sqlGetCustomerLinks += sqlLoyaltyLinks;

            // A single round trip runs every statement with the same two parameters.
            await context.Connection.ExecuteAsync(sqlGetCustomerLinks,
                                                   new
                                                   {
                                                       AccountNumber = accountNumber,
                                                       NewAccountNumber = newAccountNumber
                                                   },
                        transaction: context.Transaction
                        );
        }
    }
}
