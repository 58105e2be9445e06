/*
 * Turns finished POS transactions into sync data packages and posts global voucher sales and
 * redemptions to a remote API. GenerateTransactionDataPackage is the entry point: it chooses, by
 * transaction type, which package builders to run, whether the AR post follows, and whether the
 * sync-job-created event is raised. The sale and recall builders gather the purchase record and
 * its entries, serials, tender entries with one totals record per tender, vouchers, tax entries
 * with one totals record per tax, the batch and the inventory logs into one object list. That list
 * goes to InsertOrUpdateAutoFill with a rule file, and then a customer/coupon components job
 * follows. Daily sales rows are grouped by type into jobs merged into one business object, and
 * global voucher data is serialized, compressed and posted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using MELDADEX.Central.Communication.Helpers;
using System.ComponentModel;
using MELDADEX.Central.FlashBridge.Components;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Central.Communication.Generators;
using MELDADEX.Communication.Core.Models.Enums;
using System.Collections;
using System.Data.SqlClient;
using MELDADEX.Central.POS.Extension.Transaction.Helpers;
using MELDADEX.Central.POS.Extension.Transaction.DTOs;
using Newtonsoft.Json;

namespace MELDADEX.Central.POS.Extension.Transaction.Modules
{
    /// <summary>
    /// Data module that builds rule-file driven sync jobs from transaction records; every package
    /// builder reads its records through Transaction lookups and hands the collected objects to the
    /// base class job methods.
    /// </summary>
    class Transaction : MELDEZODataModuleBase
    {
        #region Singleton
        /// <summary>
        /// Backing field for the single shared module; it stays null until Instance is first read.
        /// </summary>
        private static Transaction instance;
        public static Transaction Instance
        {
            get
            {
                // The instance is created on the first read and reused after that.
                if (instance == null) instance = new Transaction();
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Routes by type. GiftCard, Return and ReturnGiftCard with items build daily sales and AR
        /// synchronously, then post vouchers and raise the event. AccountPayment builds the payment
        /// package and posts AR, with no voucher posting and no event. DropPayout and PayIn build
        /// only the drop package. Regular pushes its package work to a background worker. Any other
        /// type does nothing.
        /// </summary>
        public void GenerateTransactionDataPackage(ITransaction transaction)
        {
            switch (transaction.Transaction_TransactionType)
            {
                case TransactionType.GiftCard:
                case TransactionType.Return:
                case TransactionType.ReturnGiftCard:
                    // The item check guards only the daily sales and AR steps; voucher posting and
                    // the event below still run when the transaction has no items.
                    if (transaction.TransactionItemCollection != null && transaction.TransactionItemCollection.Any())
                    {
                        GenerateAdditionalSaleTransactionDataPackage(transaction.Transaction_Number, transaction.DailySalesList);
                        ARModule.Instance.AR_Post(transaction.Transaction_Number, transaction.Transaction_TransactionType, transaction.AR_TransactionID, transaction.AR_SyncObjectList);
                    }

                    // RunSync blocks until both voucher posts finish, so the event is raised only
                    // after they complete.
                    AsyncHelpers.RunSync(async () =>
                    {
                        await GenerateGV(transaction);
                    });
                    Transaction.OnTransactionEvent_TransactionSyncJobCreated();
                    break;
                case TransactionType.AccountPayment:
                    GenerateAccountPaymentTransactionDataPackage(transaction);
                    ARModule.Instance.AR_Post(transaction.Transaction_Number, transaction.Transaction_TransactionType, transaction.AR_TransactionID, transaction.AR_SyncObjectList);
                    break;
                case TransactionType.DropPayout:
                case TransactionType.PayIn:
                    GenerateDropPayoutDataPackage(transaction);
                    break;
                case TransactionType.Regular:
                    if (transaction.TransactionItemCollection != null && transaction.TransactionItemCollection.Any())
                    {
                        // The sale package, daily sales and AR post run on a worker thread, while
                        // voucher posting below runs on the calling thread without waiting for the
                        // worker, so the two can finish in either order.
                        var bw = new BackgroundWorker { WorkerReportsProgress = true };
                        bw.DoWork += (sender, e) =>
                        {
                            // The argument is the anonymous object passed to RunWorkerAsync, read
                            // dynamically, so its member names must match the ones used here
                            // exactly or the call fails at run time.
                            dynamic arg = e.Argument;
                            // The three steps share one try, so an exception in the sale package
                            // also skips the daily sales and AR post that follow it; the exception
                            // is only logged.
                            try
                            {
                                GenerateSaleTransactionDataPackage(arg.Transaction_Number);
                                GenerateAdditionalSaleTransactionDataPackage(arg.Transaction_Number, arg.DailySalesList);
                                ARModule.Instance.AR_Post(arg.Transaction_Number, arg.Transaction_TransactionType, arg.AR_TransactionID, arg.AR_SyncObjectList);
                            }
                            catch (Exception exception)
                            {
                                Logger.WriteError(string.Format("Error occurred while calling GenerateSaleTransactionDataPackage: {0}", exception));
                            }
                        };

                        bw.RunWorkerCompleted += (sender, e) =>
                        {
                            // The event fires only when the worker reports no error.
                            if (e.Error == null)
                            {
                                Transaction.OnTransactionEvent_TransactionSyncJobCreated();
                            }
                        };

                        // Only these five values are handed to the worker, so the background steps
                        // read no other part of the transaction object.
                        bw.RunWorkerAsync(new {transaction.Transaction_Number, transaction.DailySalesList, transaction.Transaction_TransactionType, transaction.AR_TransactionID, transaction.AR_SyncObjectList});
                    }
                    AsyncHelpers.RunSync(async () =>
                    {
                        await GenerateGV(transaction);
                    });
                    break;
                default:
                    break;
            }
        }
                        
        /// <summary>
        /// Builds the package for a recalled transaction and returns a new sync guid, or Guid.Empty
        /// when no purchase history exists for the number. Unlike the sale builder, it looks up
        /// serials one entry at a time whatever the count, keeps totals for zero-amount tenders,
        /// and loads the batch by the purchase's batch number instead of using the current batch.
        /// </summary>
        public Guid GenerateRecallTransactionDataPackage(int transactionNumer)
        {
            var purchase = Transaction.PurchaseHistory_GetByTransactionNumber(transactionNumer);

            if (purchase == null)
            {
                return Guid.Empty;
            }

            Guid syncGuid = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();

            List<Object> list = new List<object>();

            Transaction.Cashier_GetByID(purchase.CashierID);
            Transaction.ShippingAddress_GetByID(purchase.ShipToID);
            Transaction.Customer_Get(purchase.CustomerID);

            list.Add(purchase);

            // PurchaseHistoryEntry
            var purchaseHistoryEntryCollection = Transaction.PurchaseHistoryEntry_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            // One serial lookup per entry; an entry with no serial adds nothing.
            foreach (var entry in purchaseHistoryEntryCollection)
            {
                var serial = Transaction.Serial_GetByTransactionEntryID(entry.ID);
                if (serial != null)
                {
                    list.Add(serial);
                }
            }
            // Serials are placed in the list ahead of the entries they belong to.
            list.AddRange(purchaseHistoryEntryCollection);

            // Tender Entries & Tender Totals
            var tenderTotalsList = new Dictionary<int, ITenderTotals>();
            var tenderEntryCollection = Transaction.TenderEntry_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            foreach (var tenderEntry in tenderEntryCollection)
            {
                // Each tender entry's tender is looked up before the entry is added.
                Transaction.Tender_GetByID(tenderEntry.TenderID);
                list.Add(tenderEntry);
                // Keyed by TenderID, so each tender gets one totals record. Two cash entries add
                // two entries but only one cash totals record, fetched with the batch number of
                // the first cash entry.
                if (!tenderTotalsList.Keys.Contains(tenderEntry.TenderID))
                {
                    var tenderTotals = Transaction.TenderTotals_GetByBatchNumberAndTenderId(tenderEntry.BatchNumber, tenderEntry.TenderID);
                    if (tenderTotals != null)
                    {
                        tenderTotalsList[tenderEntry.TenderID] = tenderTotals;
                    }
                }
            }
            list.AddRange(tenderTotalsList.Values);

            // Voucher
            var voucherCollection = Transaction.Voucher_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            list.AddRange(voucherCollection);

            // Voucher Entry
            var voucherEntryCollection = Transaction.VoucherEntry_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            list.AddRange(voucherEntryCollection);

            // Tax Entries & Tax Totals
            var taxTotalsList = new Dictionary<int, ITaxTotals> { };
            // Tax totals for the whole batch are loaded once and then matched in memory by TaxID;
            // the first match is taken.
            var taxTotalsCollection = Transaction.TaxTotals_GetCollectionByBatchNumber(purchase.BatchNumber);
            var taxEntryCollection = Transaction.TaxEntry_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            foreach (var taxEntry in taxEntryCollection)
            {
                list.Add(taxEntry);
                if (!taxTotalsList.Keys.Contains(taxEntry.TaxID))
                {
                    var taxtotal = taxTotalsCollection.FirstOrDefault(o => o.TaxID == taxEntry.TaxID);
                    if (taxtotal != null)
                    {
                        taxTotalsList[taxEntry.TaxID] = taxtotal;
                    }
                }
            }
            list.AddRange(taxTotalsList.Values);

            //Batch
            list.Add(Transaction.Batch_GetByBatchNumber(purchase.BatchNumber));

            //Inventory Transfer Log
            if (Transaction.InventoryTransferLogList.Any())
            {
                list.AddRange(Transaction.InventoryTransferLogList);
            }

            //Inventory Offline
            if (Transaction.InventoryOfflineList.Any())
            {
                list.AddRange(Transaction.InventoryOfflineList);
            }

            // Queued through the transaction rule file under a name that carries the transaction
            // number.
            InsertOrUpdateAutoFill("Extensions\\MELDADEX Central\\RuleFiles\\V2\\Transaction.xml", string.Format("Recall Transaction (Number {0})", transactionNumer), list.ToArray());

            // The customer and coupon job comes after the main package; its result is not used
            // here.
            GenerateTransactionComponentsDataPackage(purchase, purchaseHistoryEntryCollection);

            return syncGuid;
        }

        /// <summary>
        /// Builds the package for a normal sale. It returns without doing anything when no purchase
        /// history exists, and it hands recalled purchases (RecallID not 0) to the recall builder
        /// instead.
        /// </summary>
        public void GenerateSaleTransactionDataPackage(Int32 transactionNumer) 
        {
            var purchase = Transaction.PurchaseHistory_GetByTransactionNumber(transactionNumer);

            if (purchase == null)
            {
                return;
            }

            if (purchase.RecallID != 0)
            {
                GenerateRecallTransactionDataPackage(transactionNumer);
                return;
            }
            Guid syncGuid = SyncGuidHelpers.GenerateSyncGuidFromCurrentSettings();

            List<Object> list = new List<object>();

            list.Add(purchase);

            // PurchaseHistoryEntry
            var purchaseHistoryEntryCollection = Transaction.PurchaseHistoryEntry_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            // Fewer than five entries are looked up one at a time; five or more use a single
            // lookup by ID list. For example, 3 entries make 3 serial calls and 12 entries make 1.
            if (purchaseHistoryEntryCollection.Count() < 5)
            {
                foreach (var entry in purchaseHistoryEntryCollection)
                {
                    var serial = Transaction.Serial_GetByTransactionEntryID(entry.ID);
                    if (serial != null)
                    {
                        list.Add(serial);
                    }
                }
            }
            else
            {
                var entryIds = purchaseHistoryEntryCollection.Select(x => x.ID).ToList();
                var serials = Transaction.Serial_GetByTransactionEntryIDs(entryIds);
                list.AddRange(serials);
            }



            list.AddRange(purchaseHistoryEntryCollection);

            // Tender Entries & Tender Totals
            var tenderTotalsList = new Dictionary<int, ITenderTotals>();
            var tenderEntryCollection = Transaction.TenderEntry_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            foreach (var tenderEntry in tenderEntryCollection)
            {
               list.Add(tenderEntry);
               // Zero-amount tender entries are still added, but they do not fetch totals. A later
               // non-zero entry for the same tender can still fetch them, because the key is only
               // stored when totals are found.
               if (!tenderTotalsList.Keys.Contains(tenderEntry.TenderID) && tenderEntry.Amount != 0)
               {
                   var tenderTotals = Transaction.TenderTotals_GetByBatchNumberAndTenderId(tenderEntry.BatchNumber, tenderEntry.TenderID);
                   if (tenderTotals != null)
                   {
                       tenderTotalsList[tenderEntry.TenderID] = tenderTotals;
                   }
               }
            }
            list.AddRange(tenderTotalsList.Values);

            // Voucher
            var voucherCollection = Transaction.Voucher_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            list.AddRange(voucherCollection);

            // Voucher Entry
            var voucherEntryCollection = Transaction.VoucherEntry_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            list.AddRange(voucherEntryCollection);

            // Tax Entries & Tax Totals
            var taxTotalsList = new Dictionary<int, ITaxTotals> { };
            var taxTotalsCollection = Transaction.TaxTotals_GetCollectionByBatchNumber(purchase.BatchNumber);
            var taxEntryCollection = Transaction.TaxEntry_GetCollectionByTransactionNumber(purchase.TransactionNumber);
            foreach (var taxEntry in taxEntryCollection)
            {
                list.Add(taxEntry);
                if (!taxTotalsList.Keys.Contains(taxEntry.TaxID))
                {
                   var taxtotal = taxTotalsCollection.FirstOrDefault(o => o.TaxID == taxEntry.TaxID);
                   if (taxtotal != null)
                   {
                      taxTotalsList[taxEntry.TaxID] = taxtotal;
                   }
                }
            }

            //Batch
            list.Add(Transaction.BatchCurrent);

            //Cashier
            list.Add(Transaction.Cashier_GetByID(purchase.CashierID));

            list.AddRange(taxTotalsList.Values);

            //Inventory Transfer Log
            if (Transaction.InventoryTransferLogList.Any())
            {
                list.AddRange(Transaction.InventoryTransferLogList);
            }

            //Inventory Offline
            if (Transaction.InventoryOfflineList.Any())
            {
                list.AddRange(Transaction.InventoryOfflineList);
            }

            InsertOrUpdateAutoFill("Extensions\\MELDADEX Central\\RuleFiles\\V2\\Transaction.xml", string.Format("Transaction (Number {0})", transactionNumer), list.ToArray());

            // The customer/coupon components job runs after the sale package has been queued.
            GenerateTransactionComponentsDataPackage(purchase, purchaseHistoryEntryCollection);
        }

        /// <summary>
        /// Builds the account payment package, looked up by the transaction number, and returns
        /// early when no payment is found. Tender entries are fetched by payment ID, and their
        /// totals come from the current batch number rather than each entry's own batch. It is
        /// queued through the payment rule file.
        /// </summary>
        private void GenerateAccountPaymentTransactionDataPackage(ITransaction transaction)
        {
            var payment = transaction.Payment_GetPaymentByID(transaction.Number);

            if (payment == null)
            {
                return;
            }

            var list = new List<object> { payment, transaction.BatchCurrent };

            // Tender Entries & Tender Totals
            var tenderTotalsList = new Dictionary<int, ITenderTotals>();
            var tenderEntryCollection = Transaction.TenderEntry_GetCollectionByPaymentID(payment.ID);
            foreach (var tenderEntry in tenderEntryCollection)
            {
                // Each fetched entry is stamped with the payment's ID before it goes into the
                // package.
                tenderEntry.PaymentID = payment.ID;
                
                list.Add(tenderEntry);

                // Zero-amount entries are added but fetch no totals; each tender gets at most one
                // totals record.
                if (!tenderTotalsList.Keys.Contains(tenderEntry.TenderID) && tenderEntry.Amount != 0)
                {
                    var tenderTotals = transaction.TenderTotals_GetByBatchNumberAndTenderId(transaction.BatchCurrent.BatchNumber, tenderEntry.TenderID);
                    if (tenderTotals != null)
                    {
                        tenderTotalsList[tenderEntry.TenderID] = tenderTotals;
                    }
                }
            }

            list.AddRange(tenderTotalsList.Values);

            InsertOrUpdateAutoFill("Extensions\\MELDADEX Central\\RuleFiles\\V2\\Payment.xml", string.Format("Account Payment Transaction (Number {0})", transaction.Number), list.ToArray());
        }

        /// <summary>
        /// Builds the drop/payout package from the transaction's in-memory tender entries and
        /// returns early when there is no drop payout.
        /// </summary>
        private void GenerateDropPayoutDataPackage(ITransaction transaction)
        {
            var dropPayout = transaction.DropPayout;

            if (dropPayout == null)
            {
                return;
            }

            var list = new List<object> { dropPayout,transaction.BatchCurrent};

            // Tender Entries & Tender Totals
            var tenderTotalsList = new Dictionary<int, ITenderTotals>();
            foreach (var tenderEntry in transaction.TenderEntryCollection)
            {
                // Entries are added only inside this check, so only the first non-zero entry of
                // each tender is packaged. With two non-zero cash entries, only the first is
                // added.
                if (!tenderTotalsList.Keys.Contains(tenderEntry.TenderID) && tenderEntry.Amount != 0)
                {
                    var tenderTotals = transaction.TenderTotals_GetByBatchNumberAndTenderId(tenderEntry.BatchNumber, tenderEntry.TenderID);
                    if (tenderTotals != null)
                    {
                        tenderTotalsList[tenderEntry.TenderID] = tenderTotals;
                    }
                    list.Add(tenderEntry);
                }
            }

            list.AddRange(tenderTotalsList.Values);

            InsertOrUpdateAutoFill("Extensions\\MELDADEX Central\\RuleFiles\\V2\\DropPayout.xml", string.Format("Drop Payout (Number {0})", transaction.Number), list.ToArray());
        }

        /// <summary>
        /// Reloads the given daily sales rows by ID and makes one insert job per daily sales type
        /// that has rows. All jobs go into a single business object, which is queued synchronously
        /// for Central. A null or empty list returns at once, before any connection opens.
        /// </summary>
        public void GenerateAdditionalSaleTransactionDataPackage(Int32 transactionNumber, IList<IDailySales> dailySales)
        {
            if (dailySales==null||!dailySales.Any())
            {
                return;
            }

            var dailySaleIds = dailySales.Select(x => x.ID).ToList();
            var dailySalesDb = Transaction.DailySales_GetByIdList(dailySaleIds);

            BusinessObject bo = null;
            // One connection and job generator are shared by all type iterations and disposed
            // together when the loop ends.
            using (var conn = RHSqlConnectionHelper.CreateSqlConnection(MELDADEXFlashBridge.Instance.ConnectionString))
            {
                conn.Open();
                using (var jobGenerator = new MELDEZOClientJobGenerator(conn))
                {
                    // Every enum value is visited; types that have no case below keep the general
                    // daily sales rule file.
                    foreach (DailySalesType dailySalesType in Enum.GetValues(typeof(DailySalesType)))
                    {
                        var ruleFile = "Extensions\\MELDADEX Central\\RuleFiles\\V2\\DailySales.xml";
                        switch (dailySalesType)
                        {
                            case DailySalesType.Cashier:
                                ruleFile = "Extensions\\MELDADEX Central\\RuleFiles\\V2\\DailySales_Cashier.xml";
                                break;

                            case DailySalesType.Category:
                                ruleFile = "Extensions\\MELDADEX Central\\RuleFiles\\V2\\DailySales_Category.xml";
                                break;

                            case DailySalesType.Department:
                                ruleFile = "Extensions\\MELDADEX Central\\RuleFiles\\V2\\DailySales_Department.xml";
                                break;

                            case DailySalesType.SalesRep:
                                ruleFile = "Extensions\\MELDADEX Central\\RuleFiles\\V2\\DailySales_SalesRep.xml";
                                break;

                            case DailySalesType.Supplier:
                                ruleFile = "Extensions\\MELDADEX Central\\RuleFiles\\V2\\DailySales_Supplier.xml";
                                break;
                        }

                        // The reloaded rows are filtered to the current type, and types with no
                        // rows are skipped so no empty jobs are generated.
                        var objects = dailySalesDb.Where(o => o.Type == dailySalesType).ToArray().Cast<Object>().ToArray();

                        if (objects.Length == 0)
                        {
                            continue;
                        }

                        var generateBoResult = jobGenerator.GenerateJob(ruleFile, JobOperation.Insert, MELDADEXFlashBridge.Instance.OriginalSource, objects);
                        // The first non-empty result becomes the container and is renamed; later
                        // results only add their jobs. With Cashier and Category rows, for
                        // example, one object is queued that carries both jobs.
                        if (bo == null)
                        {
                            bo = generateBoResult;
                            bo.Name = string.Format("Transaction components (Number {0})", transactionNumber);
                            bo.ModuleName = CentralController.Modulename;
                        }
                        else
                        {
                            bo.Jobs.AddRange(generateBoResult.Jobs);
                        }
                    }

                    // Nothing is queued when no type had rows.
                    if (bo != null)
                    {
                        MELDADEXFlashBridge.Instance.AddJobToHolderSync(bo, Destination.Central);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an update job for the global catalog with the purchase's customer and the current
        /// coupon. It returns null, queuing nothing, when the customer is not found. The customer
        /// account foreign key is set only when a coupon is present.
        /// </summary>
        private BusinessObject GenerateTransactionComponentsDataPackage(IPurchaseHistory purchase, IEnumerable<IPurchaseHistoryEntry> entries)
        {
            List<Object> list = new List<object>();

            var customer = Transaction.Customer_Get(purchase.CustomerID);
            var holder = new ForeignKeyHolder();

            if (customer != null)
            {
                list.Add(customer);
                if (Transaction.CurrentCoupon != null)
                {
                    list.Add(Transaction.CurrentCoupon);
                    holder.SetForeignKey("Customer", "AccountNumber", customer.AccountNumber, customer.AccountNumber);
                }
            }

            if (list.Count == 0) return null;

            return
                AddJobToHolder("Extensions\\MELDADEX Central\\RuleFiles\\V2\\TransactionComponentsForward.xml",
                    string.Format("Transaction components (Number {0})", purchase.TransactionNumber), JobOperation.Update, Destination.GlobalCatalog, holder, list.ToArray());
        }

        /// <summary>
        /// Gathers global voucher data from sold voucher items and from redeemed voucher tenders,
        /// then posts the sales first and the redemptions after, one awaited call after the other.
        /// </summary>
        private async Task GenerateGV(ITransaction transaction)
        {
            List<GlobalVoucherDTO> globalVoucherDTOs = new List<GlobalVoucherDTO>();
            List<GlobalVoucherDTO> redeemGlobalVouchers = new List<GlobalVoucherDTO>();
            #region sell
            if (transaction.TransactionItemCollection != null && transaction.TransactionItemCollection.Any())
            {
                for (int i = 0; i < transaction.TransactionItemCollection.Count; i++)
                {
                    var transactionItem = transaction.TransactionItemCollection[i];
                    // Only voucher items that have a voucher and whose item is flagged global are
                    // collected, with the item's extended price as the amount and no tender entry.
                    if (transactionItem.IsVoucherItem && transactionItem.Voucher != null && transactionItem.Item.IsGlobalvoucher)
                    {
                        var x = CollectSellGV(transactionItem.Voucher, transaction, transactionItem.Item.ID, transactionItem.ExtendedPrice, transactionItem.TransactionEntryID, 0);

                        globalVoucherDTOs.Add(x);
                    }
                }
            }
            #endregion



            #region redeem
            if (transaction.TenderEntryCollection.Any())
            {
                for (int i = 0; i < transaction.TenderEntryCollection.Count; i++)
                {
                    var tenderEntry = transaction.TenderEntryCollection[i];
                    // A redeemed global voucher that has an online ID goes to the redeem list.
                    if (tenderEntry.Voucher != null && tenderEntry.Voucher.voucheronlineID != 0 && tenderEntry.RedeemVoucherAmount != 0 && tenderEntry.Voucher.IsGlobalvoucher)
                    {
                        var x = CollectRedeemGV(tenderEntry.Voucher, transaction, tenderEntry);
                        redeemGlobalVouchers.Add(x);
                    }
                    else if (tenderEntry.Voucher != null && tenderEntry.RedeemVoucherAmount != 0 && tenderEntry.Voucher.IsGlobalvoucher)
                    {
                        // The voucher on the tender entry is changed in place, so the DTO and any
                        // later reader see VoucherID 0.
                        tenderEntry.Voucher.ID = 0;
                        var x = CollectSellGV(tenderEntry.Voucher, transaction, tenderEntry.Voucher.ItemID, tenderEntry.RedeemVoucherAmount * -1, 0, tenderEntry.ID);
                        globalVoucherDTOs.Add(x);
                    }
                }
            }
            #endregion


            if (globalVoucherDTOs.Any())
            {
                await PostSellGV(globalVoucherDTOs);
            }



            if (redeemGlobalVouchers.Any())
            {
                await PostRedeemGV(redeemGlobalVouchers);
            }
        }




        /// <summary>
        /// Maps a voucher to a sale DTO whose Amount and Balance are both the given amount. The
        /// caller supplies either the transaction entry or the tender entry and passes 0 for the
        /// other.
        /// </summary>
        private GlobalVoucherDTO CollectSellGV(IVoucher voucher, ITransaction transaction, int itemId, decimal voucherAmount, int transactionEntryId, int tenderEntryId)
        {
            if (voucher == null)
                return null;

            var GlobalVoucher = new GlobalVoucherDTO();
            GlobalVoucher.Number = voucher.Number;
            GlobalVoucher.Amount = GlobalVoucher.Balance = voucherAmount;
            GlobalVoucher.ExpirationDate = voucher.ExpirationDate;
            GlobalVoucher.StoreID = Transaction.Configuration.StoreID;
            GlobalVoucher.voucheronlineID = voucher.voucheronlineID;
            GlobalVoucher.VoucherID = voucher.ID;
            GlobalVoucher.ItemSyncGuid = PosSyncGuidHelpers.GetItemSyncGuidById(itemId);
            GlobalVoucher.TransactionEntryID = transactionEntryId;
            // TransactionEntryID is assigned first because the serial ID is derived from it
            // together with the item ID, and the serial sync guid is then derived from that serial
            // ID.
            GlobalVoucher.SerialID = PosSyncGuidHelpers.GetSerialId(itemId, GlobalVoucher.TransactionEntryID);
            GlobalVoucher.SerialSyncGuid = PosSyncGuidHelpers.GetSerialSyncGuidById(GlobalVoucher.SerialID);
            // IsReturnVoucher is set only for a return recalled as RecallReturn or RecallReturnGC;
            // otherwise it keeps its default.
            if (Transaction.Transaction_IsReturn)
            {
                if (Transaction.RecallType == RecallType.RecallReturn || Transaction.RecallType == RecallType.RecallReturnGC)
                {
                    GlobalVoucher.IsReturnVoucher = true;
                }
            }
            GlobalVoucher.TenderEntryID = tenderEntryId;
            GlobalVoucher.TransactionNumber = transaction.Number;

            return GlobalVoucher;
        }

        /// <summary>
        /// Sends the whole list as one JSON array, compressed, to the voucher sale endpoint; a null
        /// or empty list returns without calling the API.
        /// </summary>
        private async Task PostSellGV(List<GlobalVoucherDTO> globalVoucherDTOs)
        {
            if (globalVoucherDTOs == null || !globalVoucherDTOs.Any())
                return;

            string data = string.Empty;
            data = JsonConvert.SerializeObject(globalVoucherDTOs);

            data = MELDADEX.Communication.Core.Helpers.DataStringHelper.Compress(data);
            await ApiConsumerHelper.PostApi("extension/gv/PostVoucher", data);
        }

        /// <summary>
        /// Maps a redeemed voucher to a DTO whose Amount and Balance are the negated redeemed
        /// amount (15 becomes -15). Unlike the sale mapping, it sets no expiration date and no
        /// return flag.
        /// </summary>
        private GlobalVoucherDTO CollectRedeemGV(IVoucher voucher, ITransaction transaction, ITenderEntry tenderEntry)
        {
            if (voucher == null)
                return null;

            var GlobalVoucher = new GlobalVoucherDTO();
            GlobalVoucher.Number = voucher.Number;
            GlobalVoucher.Amount = tenderEntry.RedeemVoucherAmount * -1;
            GlobalVoucher.Balance = tenderEntry.RedeemVoucherAmount * -1;
            GlobalVoucher.StoreID = Transaction.Configuration.StoreID;
            GlobalVoucher.voucheronlineID = voucher.voucheronlineID;
            GlobalVoucher.VoucherID = voucher.ID;
            GlobalVoucher.ItemSyncGuid = PosSyncGuidHelpers.GetItemSyncGuidById(voucher.ItemID);
            GlobalVoucher.SerialID = PosSyncGuidHelpers.GetSerialId(voucher.ItemID, GlobalVoucher.TransactionEntryID);
            GlobalVoucher.SerialSyncGuid = PosSyncGuidHelpers.GetSerialSyncGuidById(GlobalVoucher.SerialID);
            GlobalVoucher.TenderEntryID = tenderEntry.ID;
            GlobalVoucher.TransactionNumber = transaction.Number;

            return GlobalVoucher;
        }

        /// <summary>
        /// Works like PostSellGV but posts to the redeem endpoint.
        /// </summary>
        private async Task PostRedeemGV(List<GlobalVoucherDTO> globalVoucherDTOs)
        {
            if (globalVoucherDTOs == null || !globalVoucherDTOs.Any())
                return;

            string data = string.Empty;
            data = JsonConvert.SerializeObject(globalVoucherDTOs);

            data = MELDADEX.Communication.Core.Helpers.DataStringHelper.Compress(data);
            await ApiConsumerHelper.PostApi("extension/gv/PostVoucherRedeem", data);
        }

        #region AR

        private async Task GenerateAR(ITransaction transaction)
        {
        }
        #endregion
        private enum GVProcessEnum
        {
            Sell,
            Redeem
        }
    }
}
