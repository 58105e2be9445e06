/*
 * Reads and writes receivables accounts, ledger entries and entry details, choosing per call
 * between the central server's extension/ar endpoints and the local store by
 * Transaction.IsMELDADEXCentralEnabled. Init must run before anything else, because it builds the
 * store framework that supplies ARService, registers this object as IARService and picks up
 * ITransaction. Server replies are awaited synchronously and checked for an empty body, "{}" or
 * ApiConsumerHelper.SERVER_CONNECT_ERROR before being deserialized. In central mode some writes go
 * onto Transaction.AR_SyncObjectList, and downloaded records are saved locally with their SyncGuid
 * so that remote records can be matched to local ids. Due dates are worked out from the account's
 * payment terms.
 */
using ARAddin.ARModels;
using ARAddin.ARModels.DTOs;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using Newtonsoft.Json;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Services;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Extensions;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.Core.EntityFramework.Services;
using SelneRia.POS.Resources;
using SelneRia.POS.Core.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SelneRia.POS.Core.Shared.Helpers;

namespace ARAddin.BusinessLogicLayer
{
    public class ARInternalService : IARService
    {
        /// <summary>
        /// Created on the first read of Instance. The private constructor below leaves Instance as
        /// the only way to obtain the object.
        /// </summary>
        private static ARInternalService instance;
        private ARInternalService() { }
        public static ARInternalService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ARInternalService();
                }
                return instance;
            }
        }
        /// <summary>
        /// ARService, ARAccountLinkService and CustomerService are assigned in Init from the store
        /// framework and stay null until then.
        /// </summary>
        public ARService ARService { get; set; }
        public ARAccountService ARAccountService { get; set; }
        public ARAccountLinkService ARAccountLinkService { get; set; }
        public CustomerService CustomerService { get; set; }

        #region base


        /// <summary>
        /// Shared service locator used to publish this service and to look up ITransaction.
        /// </summary>
        private ServiceProvider serviceProvider = ServiceProvider.Instance;
        public ITransaction Transaction { get; private set; }

        /// <summary>
        /// Built from the connection string given to Init; every local read and write goes through
        /// the services it exposes.
        /// </summary>
        private MELDADEXStoreEntityFramework _storeEntityFramework;
        #region IARService
        /// <summary>
        /// Transaction is set only if ITransaction is already registered. Otherwise it stays null,
        /// and most members here read Transaction.IsMELDADEXCentralEnabled first, so register
        /// ITransaction before calling Init.
        /// </summary>
        public void Init(string connnectionString)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connnectionString);
            _storeEntityFramework.IgnoreFields("DBTimeStamp");
            ARService = _storeEntityFramework.ARService;
            ARAccountLinkService = _storeEntityFramework.ARAccountLinkService;
            CustomerService = _storeEntityFramework.CustomerService;
            // Registration happens before ITransaction is looked up, so other code can resolve
            // IARService even when no transaction is registered yet.
            this.serviceProvider.RegisterService(typeof(IARService), this);

            if (this.serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                this.Transaction = (ITransaction)this.serviceProvider.GetService(typeof(ITransaction));
            }
        }
        public bool IsCreatedARAccount(ICustomer customer)
        {
            var customerModel = new CustomerModel().CopyFrom(customer);
            var isCheck = false;
            // In central mode the answer comes from the server, which is asked for the account
            // linked to the customer (by the customer's SyncGuid). A reply with the account counts
            // as an existing account, and an empty, "{}" or connection error reply counts as none.
            // Offline, the local store is checked by account number.
            if (Transaction.IsMELDADEXCentralEnabled)
            {
                var queryApi = string.Format("extension/ar/getaraccount?id={0}", SyncGuidHelper.GetSyncGuidFromId("Customer", "ID", customer.ID));
                // Task.Run runs the async query on a thread-pool thread, and .Result blocks the
                // caller until the reply string is available.
                var result = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryApi)).Result;
                if (!string.IsNullOrWhiteSpace(result) && result != "{}")
                {
                    if (result != ApiConsumerHelper.SERVER_CONNECT_ERROR)
                    {
                        isCheck = true;
                    }
                    else
                    {
                        isCheck = false;
                    }

                }
                else
                {
                    isCheck = false;
                }

            }
            else
            {

                if (!ARService.IsCreatedARAccount(customer.AccountNumber))
                {
                    return false;
                }

                return true;
            }
            return isCheck;
        }
        /// <summary>
        /// In central mode the serialized customer is posted to the server. A "false" reply or a
        /// connection error returns null (the latter after a message box), and an empty or "{}"
        /// reply leaves no account and also returns null. Any other reply is deserialized, stamped
        /// with this store's id and saved locally. Offline, an account is created only when none
        /// exists for the customer's account number, and arConfigToken is used only on that path. A
        /// saved account is returned mapped to AccountModel.
        /// </summary>
        public IAR_Account SaveAR(ICustomer customer, string[] arConfigToken)
        {
            var customerModel = new CustomerModel().CopyFrom(customer);
            ARAccountModel savedAccount = null;
            if (Transaction.IsMELDADEXCentralEnabled)
            {
                string requestString = JsonConvert.SerializeObject(customer);
                var queryApi = string.Format("extension/ar/savearaccount");
                var result = Task.Run(async () => await ApiConsumerHelper.PostApiAndReturnResult(queryApi, requestString)).Result;
                if (!string.IsNullOrWhiteSpace(result) && result != "{}")
                {

                    // The server's "false" is matched without regard to case.
                    if (result.Equals("false", StringComparison.OrdinalIgnoreCase))
                    {
                        return null;
                    }

                    if (result == ApiConsumerHelper.SERVER_CONNECT_ERROR)
                    {
                        SelvaRel.Show(ApiConsumerHelper.SERVER_CONNECT_ERROR, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return null;
                    }

                    // The server's account is saved locally through the overload that takes the
                    // account, so the local copy follows the server's data.
                    savedAccount = JsonConvert.DeserializeObject<ARAccountModel>(result);
                    savedAccount.StoreID = (int)Transaction.Configuration.StoreID;
                    customerModel.StoreId = (int)Transaction.Configuration.StoreID;
                    savedAccount = ARService.ARAccount_Save(customerModel, savedAccount);
                }

            }
            else
            {
                if (!ARService.IsCreatedARAccount(customer.AccountNumber))
                {
                    customerModel.StoreId = (int)Transaction.Configuration.StoreID;
                    savedAccount = ARService.ARAccount_Save(customerModel, arConfigToken);
                }
                else
                {
                    return null;
                }
            }

            if (savedAccount != null)
            {
                return savedAccount.MapTo<AccountModel>();
            }
            return null;
        }
        /// <summary>
        /// Same as the two-argument overload with no configuration token.
        /// </summary>
        public IAR_Account SaveAR(ICustomer customer)
        {
            return SaveAR(customer, null);
        }
        /// <summary>
        /// Always reads the local store: first the account id linked to the customer with the
        /// Customer link type, then the account. It returns null when either is missing.
        /// </summary>
        public IAR_Account GetARAccountByCustomerId(int customerId)
        {
            var type = (int)ARAccountTypes.Customer;
            var accountID = ARService.GetAccountID(customerId, type);
            if (accountID != null)
            {

                var account = ARService.GetAccount((int)accountID);

                if (account != null)
                {
                    return account.MapTo<AccountModel>();
                }
            }
            return null;
        }
        /// <summary>
        /// BalanceDue is the total of balance amounts dated from SqlDateTime.MinValue, the earliest
        /// date SQL Server's datetime accepts, through today, which covers every entry up to today.
        /// </summary>
        public AccountModel GetARAccountFullById(int accountId)
        {
            var cor = ARService.GetAccount(accountId);
            AccountModel account = cor.MapTo<AccountModel>();

            account.BalanceDue = Instance.ARService.GetAccountBalanceTotalAmountByDate(account.ID, SqlDateTime.MinValue.Value, DateTime.Today);

            return account;
        }
        /// <summary>
        /// In central mode the server's copy of the account is fetched and returned with
        /// currentAmount added to Balance, and nothing is saved. For example, a server balance of
        /// 250 with currentAmount 40 returns 290. An empty reply returns a new empty AccountModel.
        /// Offline, the local account is read, BalanceDue is computed as in GetARAccountFullById,
        /// and LastActivity is stamped with the current time and saved before the account is
        /// returned.
        /// </summary>
        public AccountModel RetrieveARAccountAndUpdateById(int accountId, decimal currentAmount)
        {
            string queryApi = string.Empty;
            if (Transaction.IsMELDADEXCentralEnabled)
            {
                queryApi = string.Format("extension/ar/retrieveandupdate?id={0}", accountId);
                var resultJson = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryApi)).Result;
                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    if (resultJson.Equals(ApiConsumerHelper.SERVER_CONNECT_ERROR, StringComparison.OrdinalIgnoreCase))
                    {
                        // Here a connection failure is thrown to the caller instead of being
                        // shown, unlike the other server calls in this class.
                        throw new Exception(ApiConsumerHelper.SERVER_CONNECT_ERROR);
                    }

                    var accountResult = JsonConvert.DeserializeObject<ARAccountModel>(resultJson).MapTo<AccountModel>();
                    accountResult.Balance += currentAmount;
                    return accountResult;
                }
                return new AccountModel();
            }
            else
            {
                var cor = ARService.GetAccount(accountId);
                AccountModel account = cor.MapTo<AccountModel>();

                account.BalanceDue = Instance.ARService.GetAccountBalanceTotalAmountByDate(account.ID, SqlDateTime.MinValue.Value, DateTime.Today);
                ARAccountModel arAccountModel = account.MapTo<ARAccountModel>();
                arAccountModel.LastActivity = DateTime.Now;
                Instance.ARService.AccountSave(arAccountModel);
                return account;

            }
        }
        /// <summary>
        /// Local lookup through the customer's link, as in GetARAccountByCustomerId, mapped to
        /// AccountModel.
        /// </summary>
        public IAR_Account GetARTransaction(int customerId)
        {
            var type = (int)ARAccountTypes.Customer;
            var accountID = ARService.GetAccountID(customerId, type);
            if (accountID != null)
            {
                return ARService.GetAccount((int)accountID).MapTo<AccountModel>();
            }
            return null;
        }


        public int ARTransaction_Post(ARTransactionModel model)
        {
            return (ARService.SaveTransaction(model));
        }



        /// <summary>
        /// An ID of 0 marks a new entry to insert; any other ID updates the existing row. The store
        /// service's int result is returned in both cases.
        /// </summary>
        public int AR_LedgerEntryModel_Post(ARLedgerEntryModel model)
        {
            if (model.ID == 0)
            {
                return ARService.SaveLedgerEntry(model);
            }
            return ARService.UpdateLedgerEntry(model);
        }
        /// <summary>
        /// In central mode the entry is only queued on AR_SyncObjectList and is not written locally
        /// here. Offline it is saved or updated at once.
        /// </summary>
        public void AR_LedgerEntryModel_Update(ARLedgerEntryModel model)
        {

            if (Transaction.IsMELDADEXCentralEnabled)
            {
                Transaction.AR_SyncObjectList.Add(model);
                return;
            }
            AR_LedgerEntryModel_Post(model);

        }
        /// <summary>
        /// Reads the entry's details from the local store and sets each DueDate to its PostingDate.
        /// Each detail is updated locally in both modes, and in central mode it is also queued for
        /// sync.
        /// </summary>
        public void AR_LedgerEntryModel_Close(ARLedgerEntryModel aRLedgerEntryModel)
        {
            var entries = AR_LedgerEntryDetailModel_GetListByEntryId(aRLedgerEntryModel.ID);
            if (entries.Any())
            {
                foreach (var detail in entries)
                {
                    detail.DueDate = detail.PostingDate;
                    if (Transaction.IsMELDADEXCentralEnabled)
                    {
                        Transaction.AR_SyncObjectList.Add(detail);


                    }
                    ARService.UpdateLedgerEntryDetail(detail);

                }
            }
        }

        public int AR_LedgerEntryDetailModel_Post(ARLedgerEntryDetailModel model)
        {
            return (ARService.SaveLedgerEntryDetail(model));
        }

        /// <summary>
        /// In central mode the detail's LedgerEntryID is replaced with the applying invoice's
        /// LocalId before it is queued and saved. That points it at the local row created or found
        /// in AR_LedgerEntryModel_GetList. The local save happens in both modes.
        /// </summary>
        public int AR_LedgerEntryDetailModel_Adjusting_Post(AR_LedgerEntryDetailModel entryDetailModel, AccountJournalEntry applyingInvoice)
        {
            if (Transaction.IsMELDADEXCentralEnabled)
            {
                entryDetailModel.LedgerEntryID = applyingInvoice.LocalId;
                Transaction.AR_SyncObjectList.Add(entryDetailModel);

            }

            return (ARService.SaveLedgerEntryDetail(entryDetailModel));
        }

        /// <summary>
        /// Only queues the total record in central mode; offline it does nothing.
        /// </summary>
        public void AR_LedgerEntryDetailModel_PushTotalRecord(AR_LedgerEntryDetailModel totalEntryDetailModel)
        {
            if (Transaction.IsMELDADEXCentralEnabled)
            {
                Transaction.AR_SyncObjectList.Add(totalEntryDetailModel);

            }
        }
        /// <summary>
        /// Central results are ordered by PostingDate, and local results keep the order the store
        /// returns them in. A connection error shows a message and returns an empty list; an empty
        /// reply also gives an empty list.
        /// </summary>
        public List<ARLedgerEntryModel> AR_LedgerEntryModel_GetEntryApplyList(int accountId)
        {
            List<ARLedgerEntryModel> entries = new List<ARLedgerEntryModel>();
            List<ARLedgerEntryModel> remoteEeceiptEntries = new List<ARLedgerEntryModel>();
            if (Transaction.IsMELDADEXCentralEnabled)
            {
                var queryArApi = string.Format("extension/ar/getledgerentrylist?id={0}", accountId);
                var resultJson = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryArApi)).Result;
                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    if (resultJson == ApiConsumerHelper.SERVER_CONNECT_ERROR)
                    {
                        SelvaRel.Show(ApiConsumerHelper.SERVER_CONNECT_ERROR, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return entries;
                    }

                    remoteEeceiptEntries = JsonConvert.DeserializeObject<List<ARLedgerEntryModel>>(resultJson);
                    if (remoteEeceiptEntries.Any())
                    {
                        foreach (var ident in remoteEeceiptEntries
                            .OrderBy(x => x.PostingDate)
                            .ToList())
                        {
                            entries.Add(ident);
                        }
                    }
                }
            }
            else
            {
                remoteEeceiptEntries = ARService
                 .GetLedgerEntries(accountId).ToList();
                if (remoteEeceiptEntries.Any())
                {
                    foreach (var ident in remoteEeceiptEntries)
                    {
                        entries.Add(ident);
                    }
                }
            }

            return entries;
        }


        /// <summary>
        /// Copies the local details for the entry into a new list, which is empty when there are
        /// none.
        /// </summary>
        public List<ARLedgerEntryDetailModel> AR_LedgerEntryDetailModel_GetListByEntryId(int entryId)
        {
            List<ARLedgerEntryDetailModel> details = new List<ARLedgerEntryDetailModel>();
            List<ARLedgerEntryDetailModel> remoteEeceiptEntries = new List<ARLedgerEntryDetailModel>();
            remoteEeceiptEntries = ARService.GetLedgerEntryDetailsByEntryID(entryId).ToList();
            if (remoteEeceiptEntries.Any())
            {
                foreach (var ident in remoteEeceiptEntries)
                {
                    details.Add(ident);
                }
            }

            return details;
        }



        /// <summary>
        /// Returns the account's entries as AccountJournalEntry objects. Central results come
        /// ordered by PostingDate, and every central entry is given a local row before it is
        /// returned. A connection error shows a message and yields an empty list.
        /// </summary>
        public List<AccountJournalEntry> AR_LedgerEntryModel_GetList(int accountId)
        {
            List<AccountJournalEntry> entries = new List<AccountJournalEntry>();
            List<ARLedgerEntryModel> remoteEeceiptEntries = new List<ARLedgerEntryModel>();
            if (Transaction.IsMELDADEXCentralEnabled)
            {
                var queryArApi = string.Format("extension/ar/getledgerentrylist?id={0}", accountId);
                var resultJson = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryArApi)).Result;
                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    if (resultJson == ApiConsumerHelper.SERVER_CONNECT_ERROR)
                    {
                        SelvaRel.Show(ApiConsumerHelper.SERVER_CONNECT_ERROR, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return entries;
                    }

                    remoteEeceiptEntries = JsonConvert.DeserializeObject<List<ARLedgerEntryModel>>(resultJson);
                    if (remoteEeceiptEntries.Any())
                    {
                        foreach (var item in remoteEeceiptEntries.OrderBy(x => x.PostingDate).ToList())
                        {
                            var ident = item.MapTo<AccountJournalEntry>();
                            // The server's SyncGuid is looked up in the local AR_LedgerEntry table
                            // to find the matching local row id.
                            ident.LocalId = SyncGuidHelper.GetLocalIdBySyncGuid("AR_LedgerEntry", item.SyncGuid);
                            // A result of 0 means the entry has not been stored locally yet, so it
                            // is saved and the new local id is used.
                            if (ident.LocalId == 0)
                            {
                                ident.LocalId = ARService.SaveLedgerEntry(item);
                            }
                            // ID is overwritten with the local id so that later local saves and
                            // detail links refer to the local row, not the server's id.
                            ident.ID = ident.LocalId;
                            entries.Add(ident);
                        }
                    }
                }
            }
            else
            {
                remoteEeceiptEntries = ARService
                 .GetLedgerEntries(accountId).ToList();
                if (remoteEeceiptEntries.Any())
                {
                    foreach (var ident in remoteEeceiptEntries)
                    {
                        entries.Add(ident.MapTo<AccountJournalEntry>());
                    }
                }
            }

            return entries;
        }
        #endregion

        /// <summary>
        /// only download from remote to local
        /// </summary>
        public void DownloadOrUpdateAR(ARAccountDTO arAccountDTO, ICustomer customer)
        {
            // The local account is searched by the remote account number together with the
            // customer id.
            var accountModel = ARService.GetAccount(arAccountDTO.AccountModel.Number, customer.ID);
            if (accountModel == null)
            {
                // ID is reset to 0 and the remote SyncGuid is kept, so the save inserts a new
                // local row that stays matched to the server record.
                var newaccount = arAccountDTO.AccountModel.MapTo<ARAccountModel>();
                newaccount.ID = 0;
                newaccount.SyncGuid = arAccountDTO.AccountModel.SyncGuid;
                newaccount.StoreID = (int)Transaction.Configuration.StoreID;
                ARService.AccountSave(newaccount);
                // newaccount.ID is read after AccountSave, so the link uses whatever ID the save
                // left on the object.
                SaveARAccountLink(newaccount.ID, customer.ID, arAccountDTO.Link.SyncGuid);
            }
            else if (accountModel.AccountLinks.Count == 0)
            {
                SaveARAccountLink(accountModel.ID, customer.ID, arAccountDTO.Link.SyncGuid);
            }
        }
        /// <summary>
        /// Builds a Customer-type link carrying the remote link's SyncGuid and returns the store
        /// service's result.
        /// </summary>
        private bool SaveARAccountLink(int accountID, int linkID, Guid syncGuid)
        {
            var arAccountLinkModel = new ARAccountLinkModel()
            {
                AccountID = accountID,
                LinkID = linkID,
                LinkType = (int)ARAccountTypes.Customer,
                SyncGuid = syncGuid
            };
            return ARService.AccountLinkSave(arAccountLinkModel);
        }
        /// <summary>
        /// Starts from postingDate and applies payment terms only when the account exists and has a
        /// non-zero PayTermsID. In central mode the terms are fetched by the account's SyncGuid,
        /// and a connection error shows a message and returns postingDate. OnInvoiceDate, unknown
        /// types and missing terms return postingDate unchanged, time of day included. The two
        /// other cases return a date with no time part.
        /// </summary>
        public DateTime CalculateDueDate(AccountModel account, DateTime postingDate)
        {
            ARPaymentTermExtendModel paymentTermExtend = null;
            DateTime dueDate = postingDate;

            if (account != null && account.PayTermsID != 0)
            {
                if (Transaction.IsMELDADEXCentralEnabled)
                {
                    var queryApi = string.Format("extension/ar/getpaymenttermextend?id={0}", account.SyncGuid);
                    var result = Task.Run(async () => await ApiConsumerHelper.QueryApi(queryApi)).Result;

                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        if (result == ApiConsumerHelper.SERVER_CONNECT_ERROR)
                        {
                            SelvaRel.Show(ApiConsumerHelper.SERVER_CONNECT_ERROR, Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Hand);
                            return dueDate;
                        }

                        paymentTermExtend = JsonConvert.DeserializeObject<ARPaymentTermExtendModel>(result);
                    }
                }
                else
                {
                    paymentTermExtend = Instance.ARService.GetPaymentTermExtend(account.ID);
                }
            }
            if (paymentTermExtend != null && paymentTermExtend != null)
            {
                switch ((PaymentTermsDateDue)paymentTermExtend.DateDueType)
                {
                    case PaymentTermsDateDue.EndOfMonth:
                        var closingDate = CalcClosingDate(postingDate, paymentTermExtend.ClosingDayOfMonth);
                        // GracePeriod counts the closing day as day one, so 1 gives the closing
                        // date itself and 10 gives nine days after it. Zero or less adds nothing.
                        dueDate = closingDate.AddDays(paymentTermExtend.GracePeriod > 0 ? paymentTermExtend.GracePeriod - 1 : 0);
                        break;
                    case PaymentTermsDateDue.X_xDaysAfterInvoiceDate:
                        // Same counting from the posting date: posting on the 10th of a 31-day
                        // month with GracePeriod 30 gives the 8th of the next month.
                        dueDate = postingDate.Date.AddDays(paymentTermExtend.GracePeriod > 0 ? paymentTermExtend.GracePeriod - 1 : 0);
                        break;
                    case PaymentTermsDateDue.OnInvoiceDate:
                    default:
                        break;
                }
            }
            return dueDate;
        }
        /// <summary>
        /// Gives the posting month's closing day, or the next month's when the posting falls after
        /// it. With closingDayOfMonth 15 in a 30-day month, posting on the 10th gives the 15th, and
        /// posting on the 20th gives the 15th of the next month. A closing day of 0, or one at or
        /// past the month's end, uses the month's last day.
        /// </summary>
        public DateTime CalcClosingDate(DateTime postingDate, int closingDayOfMonth = 0)
        {
            var result = postingDate.Date.AddMonths(1);
            result = result.AddDays(-result.Day); //last day of the month
            if (closingDayOfMonth > 0 && closingDayOfMonth < result.Day)//1 to < result.Day
            {
                result = result.AddDays(closingDayOfMonth - result.Day);
            }
            // Only the date of postingDate is compared, so a posting on the closing day itself
            // stays in this month. AddMonths clamps to that month's last day.
            if (result < postingDate.Date)
            {
                result = result.AddMonths(1);
            }
            return result;
        }

        #endregion
    }
}
