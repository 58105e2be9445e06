/*
 * Extends TransactionModel with offline-posting helpers, voucher and voucher-entry lookups,
 * handling of register-batch opening and closing amounts, and value-formatting and layout
 * utilities. Most public voucher, stat and batch reads pass straight to singleton factories and
 * copy list results into new ObservableCollections for binding. Opening and closing amounts move a
 * batch's status forward and save it through BatchFactory. Only after a successful save do they
 * post per-tender totals and reset the open/close tenders; a failed save throws. Offline-session
 * detection compares the open batch in the online and offline databases, and in some outcomes it
 * resets SqlConnectionInstance to the online connection.
 */
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Models.Transaction.TransactionEvents;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel :
        BaseModel, ITransaction
    {        
        #region Helpers

        /// <summary>
        /// Sums the commission over every entry of an offline purchase. Entries with no item, or
        /// whose item's CommissionMode is None, add 0. Per unit, commission = fixed part + percent
        /// of sale + percent of the profit share. The sales-rep rates apply only when the mode is
        /// Use_SalesRep_Commission and a rep is present; every other case uses the item's own rates
        /// and cap.
        /// </summary>
        private decimal Offline_CalculateTotalCommission(IPurchaseHistory offlinePurchaseHistory)
        {
            decimal returnValue = new decimal();

            ISalesRep salesrep = offlinePurchaseHistory.SalesRep;

            foreach (IPurchaseHistoryEntry purchaseEntry in offlinePurchaseHistory.PurchaseHistoryEntryCollection)
            {
                decimal total = new decimal();

                if (purchaseEntry.Item != null && purchaseEntry.Item.CommissionMode != Core.Shared.Enumerations.CommissionMode.None)
                {
                    var itemPrice = purchaseEntry.Price;
                    // Gives tax per unit, kept to 7 places so the tax-included price below stays
                    // precise. A zero quantity makes this decimal division throw
                    // DivideByZeroException.
                    var itemTax = Math.Round(purchaseEntry.SalesTax / (decimal)purchaseEntry.Quantity, 7);

                    // Under tax-included pricing the stored price contains tax, so commission is
                    // worked out on the net unit price.
                    if (Configuration.TaxSystem == TaxSystem.TaxIncluded)
                    {
                        itemPrice = purchaseEntry.Price - itemTax;
                    }

                    decimal profitmargin = 0;
                    // The margin stays 0 when cost or price is not positive, so the
                    // percent-of-profit part then adds nothing. Example: price 10, cost 6 gives
                    // margin (10-6)/10*100 = 40.
                    if (purchaseEntry.Item.Cost > 0 && itemPrice > 0)
                    {
                        profitmargin = (((itemPrice - purchaseEntry.Item.Cost) / itemPrice) * 100);
                    }

                    if (purchaseEntry.Item.CommissionMode == Core.Shared.Enumerations.CommissionMode.Use_SalesRep_Commission && salesrep != null)
                    {
                        // Profit share is price*margin/100, then PercentOfProfit of that. With
                        // price 10, margin 40 and PercentOfProfit 50: 4*50/100 = 2. With
                        // PercentOfSale 5, percentsale is 0.5, so total = FixedRate + 2.5.
                        decimal percentprofit = salesrep.PercentOfProfit > 0 ? ((itemPrice * profitmargin / 100) * Convert.ToDecimal(salesrep.PercentOfProfit)) / 100 : 0; ;
                        decimal percentsale = salesrep.PercentOfSale > 0 ? (itemPrice * Convert.ToDecimal(salesrep.PercentOfSale)) / 100 : 0;
                        total = salesrep.FixedRate + percentprofit + percentsale;

                    }
                    else
                    {
                        decimal percentprofit = purchaseEntry.Item.CommissionPercentProfit > 0 ? ((itemPrice * profitmargin / 100) * Convert.ToDecimal(purchaseEntry.Item.CommissionPercentProfit)) / 100 : 0;
                        decimal percentsale = purchaseEntry.Item.CommissionPercentSale > 0 ? (itemPrice * Convert.ToDecimal(purchaseEntry.Item.CommissionPercentSale)) / 100 : 0;
                        total = purchaseEntry.Item.CommissionAmount + percentprofit + percentsale;

                        // The cap applies per unit and only in the item-rate branch, before
                        // multiplying by quantity; a CommissionMaximum of 0 means no cap.
                        if (purchaseEntry.Item.CommissionMaximum > 0 && total > purchaseEntry.Item.CommissionMaximum)
                        {
                            total = purchaseEntry.Item.CommissionMaximum;
                        }
                    }

                    // Multiplies the unit commission by quantity and rounds half away from zero to
                    // the global price precision. Example: 2.5 per unit times 3 gives 7.5.
                    total = Math.Round(total * (decimal)purchaseEntry.Quantity, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                }

                returnValue += total;
            }

            return returnValue;
        }

        /// <summary>
        /// Reloads the full customer record by ID, adds the sale and saving totals, counts one more
        /// visit, sets the last visit to local now, and saves through Customer_SaveProcess. It
        /// works on a fresh load rather than the in-memory Customer, so other in-memory changes are
        /// not carried along.
        /// </summary>
        private void Customer_UpdateAfterPostedOfflineTransaction(decimal totalSaving, decimal totalSale, int customerID)
        {
            ICustomer offlineCustomer = CustomerFactory.Instance.GetCustomerFull(customerID);
            offlineCustomer.TotalSavings += totalSaving;
            offlineCustomer.TotalSales += totalSale;
            offlineCustomer.LastVisit = System.DateTime.Now;
            offlineCustomer.TotalVisits += 1;

            this.Customer_SaveProcess(offlineCustomer, false, false, true);
        }

        private void Offilne_PostTotals(int batchNumber, List<TenderTotalsModel> tenderTotals, List<TaxTotalsModel> taxTotals)
        {
        }

        /// <summary>
        /// Adds one entry's extended price (Price*Quantity) to up to four running buckets in the
        /// caller's list: supplier, sales rep, category and department. Entries without an item, or
        /// whose item is a Payment, are skipped. Example: price 2.50, quantity 4 adds 10 to each
        /// bucket whose ID is non-zero.
        /// </summary>
        private void DailySales_Add(PurchaseHistoryEntryModel purchaseHistoryEntry, List<IDailySales> dailySales, DateTime time)
        {
            PurchaseHistoryEntryModel transactionItem = purchaseHistoryEntry;

            if (transactionItem.Item != null && transactionItem.Item.ItemType != ItemType.Payment)
            {
                var total = transactionItem.Price * (decimal)transactionItem.Quantity;

                if (transactionItem.Item != null && transactionItem.Item.SupplierID != 0)
                {
                    // A bucket is keyed by (Type, TypeID). The first match gets added to; if none
                    // matches, a new one is created, so repeated calls build one bucket per key.
                    IDailySales dailySalesSupplier = dailySales.FirstOrDefault(x => x.Type == DailySalesType.Supplier && x.TypeID == transactionItem.Item.SupplierID);

                    if (dailySalesSupplier == null)
                    {
                        // The time argument is only stored on newly created buckets; existing ones
                        // keep their first time.
                        DailySalesModel m = DailySales_Create(DailySalesType.Supplier, total, transactionItem.Item.SupplierID, time);
                        dailySales.Add(m);
                    }
                    else
                    {
                        dailySalesSupplier.Total += total;
                    }
                }

                // The sales-rep bucket uses the entry's SalesRepID, not a value on the item. Zero
                // IDs get no bucket.
                if (transactionItem.SalesRepID != 0)
                {
                    IDailySales dailySalesSalesRep = dailySales.FirstOrDefault(x => x.Type == DailySalesType.SalesRep && x.TypeID == transactionItem.SalesRepID);

                    if (dailySalesSalesRep == null)
                    {
                        DailySalesModel m = DailySales_Create(DailySalesType.SalesRep, total, transactionItem.SalesRepID, time);
                        dailySales.Add(m);
                    }
                    else
                    {
                        dailySalesSalesRep.Total += total;
                    }
                }

                if (transactionItem.Item != null && transactionItem.Item.CategoryID != 0)
                {
                    IDailySales dailySalesCategory = dailySales.FirstOrDefault(x => x.Type == DailySalesType.Category && x.TypeID == transactionItem.Item.CategoryID);

                    if (dailySalesCategory == null)
                    {
                        DailySalesModel m = DailySales_Create(DailySalesType.Category, total, transactionItem.Item.CategoryID, time);
                        dailySales.Add(m);
                    }
                    else
                    {
                        dailySalesCategory.Total += total;
                    }
                }

                if (transactionItem.Item != null && transactionItem.Item.DepartmentID != 0)
                {
                    IDailySales dailySalesDepartment = dailySales.FirstOrDefault(x => x.Type == DailySalesType.Department && x.TypeID == transactionItem.Item.DepartmentID);

                    if (dailySalesDepartment == null)
                    {
                        DailySalesModel m = DailySales_Create(DailySalesType.Department, total, transactionItem.Item.DepartmentID, time);
                        dailySales.Add(m);
                    }
                    else
                    {
                        dailySalesDepartment.Total += total;
                    }
                }
            }
        }

        #endregion

        #region TransactionEvents

        #region OpeningAmounts

        public event OpeningAmountsEventTenderCompleted OpeningAmountsEvent_TenderCompleted;

        /// <summary>
        /// Raises the event only when it has subscribers; EventExtension.RaiseEvent receives the
        /// arguments as an object array, which is empty here.
        /// </summary>
        public void OnOpeningAmountsEvent_TenderCompleted()
        {
            if (this.OpeningAmountsEvent_TenderCompleted != null)
                EventExtension.RaiseEvent(this.OpeningAmountsEvent_TenderCompleted, new object[0]);
        }

        #endregion

        #region ClosingAmounts

        public event ClosingAmountsEventTenderCompleted ClosingAmountsEvent_TenderCompleted;

        public void OnClosingAmountsEvent_TenderCompleted()
        {
            if (this.ClosingAmountsEvent_TenderCompleted != null)
                EventExtension.RaiseEvent(this.ClosingAmountsEvent_TenderCompleted, new object[0]);
        }

        #endregion

        #region OpeningAmounts

        public event OpeningAmountsEventTenderEntryChanged OpeningAmountsEvent_TenderEntryChanged;

        /// <summary>
        /// Forwards the changed tender entry as the single event argument, and does nothing when
        /// there are no subscribers.
        /// </summary>
        public void OnOpeningAmountsEvent_TenderEntryChanged(ITenderEntry tenderEntry)
        {
            if (this.OpeningAmountsEvent_TenderEntryChanged != null)
                EventExtension.RaiseEvent(this.OpeningAmountsEvent_TenderEntryChanged, new object[] { tenderEntry });
        }

        #endregion

        #region ClosingAmounts

        public event ClosingAmountsEventTenderEntryChanged ClosingAmountsEvent_TenderEntryChanged;

        public void OnClosingAmountsEvent_TenderEntryChanged(ITenderEntry tenderEntry)
        {
            if (this.ClosingAmountsEvent_TenderEntryChanged != null)
                EventExtension.RaiseEvent(this.ClosingAmountsEvent_TenderEntryChanged, new object[] { tenderEntry });
        }

        #endregion

        #endregion

        #region Voucher - Create

        /// <summary>
        /// Returns an unsaved, in-memory voucher; nothing reaches storage until Voucher_Save is
        /// called.
        /// </summary>
        public IVoucher Voucher_CreateNew()
        {
            return new Voucher();
        }

        #endregion

        #region Voucher - Load

        public IVoucher Voucher_GetByID(int id)
        {
            return VoucherFactory.Instance.GetByID(id);
        }

        public IVoucher Voucher_GetFullByID(int id)
        {
            return VoucherFactory.Instance.GetFullByID(id);
        }

        #endregion

        #region Voucher - Save

        public bool Voucher_Save(IVoucher Voucher)
        {
            return VoucherFactory.Instance.Save(Voucher);
        }

        #endregion

        #region Vouchers - Load

        /// <summary>
        /// Copies the factory result into a new ObservableCollection; the ObservableCollection
        /// constructor throws ArgumentNullException if that result is null.
        /// </summary>
        public ObservableCollection<IVoucher> Voucher_GetCollectionByNumber(string number)
        {
            return new ObservableCollection<IVoucher>(VoucherFactory.Instance.GetCollectionByNumber(number));
        }

        public ObservableCollection<IVoucher> Voucher_GetCollectionByTransactionNumber(int transactionNumber)
        {
            return new ObservableCollection<IVoucher>(VoucherFactory.Instance.GetCollectionByTransactionNumber(transactionNumber));
        }

        public ObservableCollection<IVoucher> Voucher_GetAllCollectionByNumber(string number)
        {
            return new ObservableCollection<IVoucher>(VoucherFactory.Instance.GetAllCollectionByNumber(number));
        }

        public IVoucher Voucher_GetByItemIDAndNumber(int itemID, string number)
        {
            return VoucherFactory.Instance.GetByItemIDAndNumber(itemID, number);
        }

        #endregion

        #region Vouchers - Utility 

        /// <summary>
        /// Normalises a scanned or typed voucher code. A code containing "=" keeps the part before
        /// it, but only when there are exactly two parts. Otherwise a code containing ";" keeps the
        /// part after it, under the same two-part rule. Example: ";12345=" splits on "=" to
        /// ";12345" and then strips to "12345". "a=b=c" has three parts, so it is kept whole and
        /// becomes "abc".
        /// </summary>
        public string Voucher_CheckVoucherNumber(string voucherNumber)
        {
            // Check if voucher code has "=" then take the first part
            if (voucherNumber.Contains("="))
            {
                string[] voucherarray = voucherNumber.Split('=');
                if (voucherarray.Length == 2)
                {
                    voucherNumber = voucherarray[0];
                }
            }
            // Check if voucher code has ";" then take the second part
            else if (voucherNumber.Contains(";"))
            {
                string[] voucherarray = voucherNumber.Split(';');
                if (voucherarray.Length == 2)
                {
                    voucherNumber = voucherarray[1];
                }
            }

            // Remove "%","?",":",";" and "="
            return voucherNumber.Replace("%", string.Empty).Replace("?", string.Empty).Replace(":", string.Empty).Replace(";", string.Empty).Replace("=", string.Empty);
        }

        #endregion

        #region VoucherEntry - Load

        public IVoucherEntry VoucherEntry_GetByID(int id)
        {
            return VoucherEntryFactory.Instance.GetByID(id);
        }

        public IVoucherEntry VoucherEntry_GetByVoucherID(int id)
        {
            return VoucherEntryFactory.Instance.GetByVoucherID(id);
        }

        public IVoucherEntry VoucherEntry_GetByVoucherIDAndItemID(int voucherID, int itemID)
        {
            return VoucherEntryFactory.Instance.GetByVoucherIDAndItemID(voucherID, itemID);
        }

        /// <summary>
        /// Makes the same factory call as VoucherEntry_GetByVoucherID, so both return the same
        /// result.
        /// </summary>
        public IVoucherEntry VoucherEntry_GetFullByVoucherID(int id)
        {
            return VoucherEntryFactory.Instance.GetByVoucherID(id);
        }

        #endregion

        #region VoucherEntry - Save

        public bool VoucherEntry_Save(IVoucherEntry VoucherEntry)
        {
            return VoucherEntryFactory.Instance.Save(VoucherEntry);
        }

        #endregion

        #region VouchersEntry - Load

        public ObservableCollection<IVoucherEntry> VoucherEntry_GetCollectionByVoucher(int voucherID)
        {
            return new ObservableCollection<IVoucherEntry>(VoucherEntryFactory.Instance.GetCollectionByVoucherID(voucherID));
        }

        public ObservableCollection<IVoucherEntry> VoucherEntry_GetCollectionByTransactionNumber(int transactionNumber)
        {
            return new ObservableCollection<IVoucherEntry>(VoucherEntryFactory.Instance.GetCollectionByTransactionNumber(transactionNumber));
        }

        #endregion

        #region Stats

        #region Stats - Load

        public ObservableCollection<IStat> Stats_GetStatsByFilter(StatsGroupBy groupBy, StatsPeriod period, DateTime dateTime)
        {
            return new ObservableCollection<IStat>(StatsFactory.Instance.GetStatsByFilter(groupBy, period, dateTime));
        }

        #endregion

        #endregion

        #region Utility


        /// <summary>
        /// Turns an entered amount into a currency value using the current culture. When decimal
        /// entry is not required, a value with no separator is read as cents: 1250 becomes 12.50. A
        /// value with a separator is kept and rounded to 2 places: 12.50 stays 12.5. When decimal
        /// entry is required, the parsed value is returned unrounded. A parse failure gives 0.
        /// </summary>
        private decimal Utility_GetValueWithObseverDecimalPoint(decimal rawValue)
        {
            decimal result = 0;

            // Decimal ToString keeps scale, so 12.0m prints as "12.0" and takes the with-separator
            // path, while 12m prints as "12" and becomes 0.12.
            String strValue = rawValue.ToString();
            decimal pValue = 0;

            if (!this.Configuration.ConfigurationOptions.General_RequireDecimalEntry)
            {
                // append "0" if its only end with dec pot ex(12. to 12.0)
                string strvaluetemp = strValue;
                if (strValue.Contains(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator))
                {
                    if (strValue.Last().ToString() == CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator.ToString())
                    {
                        strvaluetemp += "0";
                    }

                    if (decimal.TryParse(strvaluetemp, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out pValue))
                    {
                        result = Math.Round(pValue, 2);
                    }
                }
                else
                {
                    if (decimal.TryParse(strvaluetemp, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out pValue))
                    {
                        result = Math.Round(pValue / 100, 2);
                    }
                }
            }
            else
            {
                if (decimal.TryParse(strValue, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out pValue))
                {
                    result = pValue;
                }
            }

            return result;
        }


        /// <summary>
        /// Works like the decimal overload, but a double loses trailing zeros: 12.0 prints as "12",
        /// so it is read as cents and becomes 0.12.
        /// </summary>
        private double Utility_GetValueWithObseverDecimalPoint(double rawValue)
        {
            double result = 0d;

            String strValue = rawValue.ToString();
            double pValue = 0d;

            if (!this.Configuration.ConfigurationOptions.General_RequireDecimalEntry)
            {
                // append "0" if its only end with dec pot ex(12. to 12.0)
                string strvaluetemp = strValue;
                if (strValue.Contains(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator))
                {
                    if (strValue.Last().ToString() == CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator.ToString())
                    {
                        strvaluetemp += "0";
                    }

                    if (double.TryParse(strvaluetemp, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out pValue))
                    {
                        result = Math.Round(pValue, 2);
                    }
                }
                else
                {
                    if (double.TryParse(strvaluetemp, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out pValue))
                    {
                        result = Math.Round(pValue / 100, 2);
                    }
                }
            }
            else
            {
                if (double.TryParse(strValue, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out pValue))
                {
                    result = pValue;
                }
            }

            return result;
        }
        #endregion       

        /// <summary>
        /// Calls Win32 SetProcessWorkingSetSize with -1 for both limits, which asks Windows to trim
        /// this process's working set. The body makes no .NET garbage-collector call.
        /// </summary>
        public void ForceGC()
        {
            SetProcessWorkingSetSize(GetCurrentProcess(), -1, -1);
        }

        /// <summary>
        /// Custom folders for layouts and panels
        /// </summary>
        public string CustomLayoutFolder { get; set; }
        public string CustomPanelsFolder { get; set; }
        
        /// <summary>
        /// Only a bare file name (GetFileName returns it unchanged) is placed under
        /// CustomLayoutFolder, and only when that folder is set. Example: "Main.xaml" with folder
        /// "Layouts" becomes "Layouts\Main.xaml", while "Sub\Main.xaml" is used as given. Other
        /// relative paths resolve against the current directory.
        /// </summary>
        public bool LoadCustomLayout(string relativePath)
        {
            if (relativePath == Path.GetFileName(relativePath))
            {
                //is a simple file name
                if (!string.IsNullOrWhiteSpace(this.CustomLayoutFolder))
                    relativePath = Path.Combine(this.CustomLayoutFolder, relativePath);
            }

            if (File.Exists(relativePath))
            {
                // Stores the resolved path as the main layout. The method returns true on success
                // and throws instead of returning false.
                Core.Shared.RHSettings.MainLayout = relativePath;
            }
            else
            {
                throw new Exception(
                    string.Format("The layout {0} doesn't exist",
                    Path.GetFullPath(relativePath)));
            }

            return true;
        }
       
        /// <summary>
        /// Checks if the last session was Offline Mode
        /// </summary>
        /// <returns></returns>
        public bool Transaction_CheckIfLastSessionIsOfflineMode()
        {
            // Answers false unless both the online and the offline database respond and the model
            // is not already in offline mode. These checks run before any batch query.
            if (!RHSettingsBase.TestDBConnection(RHSettingsBase.ConnectionString))
                return false;
            if (!RHSettingsBase.TestDBConnection(RHSettingsBase.OfflineConnectionString))
                return false;

            if (this.IsOfflineMode)
                return false;

            IBatch onlineBatch = Batch_GetCurrentOpenBatch(RHSettingsBase.ConnectionString);
            IBatch offlineBatch = Batch_GetCurrentOpenBatch(RHSettingsBase.OfflineConnectionString);
                                    
            // If either database has no open batch for this register, the connection is pointed
            // back at the online database and the answer is false.
            if (offlineBatch == null || onlineBatch == null)
            {
                SqlConnectionInstance = new SqlConnection(RHSettingsBase.ConnectionString);
                return false;
            }

            // A later LastUpdated on the offline batch counts as unsynced offline activity even
            // when it holds no purchases. OpeningAmounts_Save is one place where LastUpdated is
            // set.
            bool isDiffrentBetweenOfflineAndOnlineLastUpdated = offlineBatch.LastUpdated > onlineBatch.LastUpdated ? true : false;  //if the offline didn't have transaction, still compare it by the LastUpdated

            ObservableCollection<IPurchaseHistory> archievedPHs = PurchaseHistory_GetFullCollectionByBatchNumber(offlineBatch.BatchNumber, RHSettingsBase.OfflineConnectionString);

            bool hasOfflinePHs = archievedPHs != null && archievedPHs.Any() ? true : false;

            // The answer is true when the offline batch is newer or holds purchase histories. Only
            // a false answer here resets SqlConnectionInstance to online; a true answer leaves the
            // connection as it was.
            bool ret = isDiffrentBetweenOfflineAndOnlineLastUpdated || hasOfflinePHs;
            if (!ret)
                SqlConnectionInstance = new SqlConnection(RHSettingsBase.ConnectionString);

            return ret;
        }


        #region Batch - Get

        /// <summary>
        /// Looks up the open batch for the configured register in the given database. It returns
        /// null when no register is configured.
        /// </summary>
        public IBatch Batch_GetCurrentOpenBatch(string connectionString)
        {

            if (this.Configuration.Register != null)
            {
                return BatchFactory.Instance.GetCurrentOpenBatch(connectionString, this.Configuration.Register.ID);
            }

            return null;
        }

        /// <summary>
        /// A batch number of 0 makes a new batch to serve as the current one. Any other value is
        /// looked up by number, including the -1 that Batch_GetCurrentOpenBatchNumber returns when
        /// no register is configured.
        /// </summary>
        public IBatch Batch_GetCurrentOpenBatch()
        {
            var batchNumber = this.Batch_GetCurrentOpenBatchNumber();
            if (batchNumber == 0)
            {
                return this.Batch_CreateNewBatch();
            }
            else
            {
                return this.Batch_GetByBatchNumber(batchNumber);
            }
        }

        public Int32 Batch_GetCurrentOpenBatchNumber()
        {
            if (this.Configuration.Register != null)
            {
                return BatchFactory.Instance.GetCurrentOpenBatchNumber(this.Configuration.Register.ID);
            }

            return -1;
        }
        #endregion       

        #region Batch - Utility

        /// <summary>
        /// Records a closing total supplied by the caller instead of summing the entries. Open
        /// becomes Closing and OpenAM becomes ClosingAM; any other status is left as it is.
        /// </summary>
        public void ClosingAmounts_Post(IBatch batch, decimal total, ObservableCollectionEx<ITenderEntry> tenderEntryCollection)
        {
            if (batch.Status == BatchStatus.Open)
            {
                batch.Status = BatchStatus.Closing;
            }
            else if (batch.Status == BatchStatus.OpenAM)
            {
                batch.Status = BatchStatus.ClosingAM;
            }

            batch.ClosingTotal = total;

            // Tender totals, the closing non-tender record and the close-amount event follow only
            // a successful save. Unlike ClosingAmounts_Save, every entry is posted here, including
            // zero amounts.
            if (BatchFactory.Instance.Save(batch))
            {
                foreach (ITenderEntry tenderEntry in tenderEntryCollection)
                {
                    TenderTotals_UpdateOpenOrClose(batch.BatchNumber, tenderEntry, false);
                }

                // Its Boolean result is ignored, so the event is raised even if the non-tender
                // record fails to save.
                this.Batch_SaveNonTenderTransactionForEnterCloseOrOpenBatch(TransactionType.ClosingBatchTotal);
                //Raise the batch event
                this.OnBatchEvent_CloseAmountEntered(batch);
            }
            else
            {
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE);
            }                                  
        }    
        
        /// <summary>
        /// Refreshes Cashier from the ISecurity service when one is registered; otherwise it keeps
        /// the current Cashier, whose ID is read below. It re-reads BatchCurrent, which can create
        /// a new batch, and casts it to BatchModel. It saves a non-tender record of the given type
        /// and raises the posted event only on success.
        /// </summary>
        Boolean Batch_SaveNonTenderTransactionForEnterCloseOrOpenBatch(TransactionType transactionType)
        {
            if (this.serviceProvider.IsRegistered(typeof(ISecurity)))
            {
                ISecurity securityManager = (ISecurity)this.serviceProvider.GetService(typeof(ISecurity));                

                this.Cashier = securityManager.Cashier;             
            }

            this.BatchCurrent = this.Batch_GetCurrentOpenBatch();
            BatchModel batch = (BatchModel)this.BatchCurrent;

            NonTenderTransactionModel nonTenderTransaction = new NonTenderTransactionModel
            {
                TransactionType = transactionType,
                BatchNumber = batch.BatchNumber,
                CashierID = this.Cashier.ID,
                Comment = this.Transaction_Comment,
                Time = DateTime.Now,
                StoreID = this.Configuration.StoreID
            };

            Boolean result = NonTenderTransactionFactory.Instance.Save(nonTenderTransaction);

            if (result)
            {
                this.OnTransactionEvent_NonTenderTransactionPosted(nonTenderTransaction);
            }

            return result;
        }

        /// <summary>
        /// Open becomes OpenAM and Closing becomes ClosingAM. Stamping LastUpdated feeds the
        /// offline-session comparison.
        /// </summary>
        public void OpeningAmounts_Save(IBatch batch, ObservableCollectionEx<ITenderEntry> tenderEntryCollection)
        {            
            if (batch.Status == BatchStatus.Open)
            {
                batch.Status = BatchStatus.OpenAM;
            }
            else if (batch.Status == BatchStatus.Closing)
            {
                batch.Status = BatchStatus.ClosingAM;
            }

            batch.LastUpdated = System.DateTime.Now;
            // The opening total is the sum of all entries, including zeros. Example: 100, 0 and 25
            // give 125, and only the two non-zero entries are posted to tender totals.
            batch.OpeningTotal = tenderEntryCollection.Sum(x => x.Amount);

            if (BatchFactory.Instance.Save(batch))
            {
                foreach (ITenderEntry tenderEntry in tenderEntryCollection)
                {
                    if (tenderEntry.Amount != 0)
                    {                        
                        TenderTotals_UpdateOpenOrClose(batch.BatchNumber, tenderEntry, true);
                    }
                }
            }
            else
            {
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE);
            }

            // The open/close tenders are reset only after a successful save, because a failed save
            // throws first.
            Transaction_InitOpenCloseAmountsTenders();
        }

        /// <summary>
        /// Works like OpeningAmounts_Save but for closing. It sums the entries into ClosingTotal,
        /// posts only non-zero entries with the closing flag, and does not touch LastUpdated.
        /// Unlike ClosingAmounts_Post, it writes no non-tender record and raises no event.
        /// </summary>
        public void ClosingAmounts_Save(IBatch batch, ObservableCollectionEx<ITenderEntry> tenderEntryCollection)
        {           
            if (batch.Status == BatchStatus.Open)
            {
                batch.Status = BatchStatus.Closing;
            }
            else if (batch.Status == BatchStatus.OpenAM)
            {
                batch.Status = BatchStatus.ClosingAM;
            }

            batch.ClosingTotal = tenderEntryCollection.Sum(x => x.Amount);

            if (BatchFactory.Instance.Save(batch))
            {
                foreach (ITenderEntry tenderEntry in tenderEntryCollection)
                {
                    if (tenderEntry.Amount != 0)
                    {
                        TenderTotals_UpdateOpenOrClose(batch.BatchNumber, tenderEntry, false);
                    }
                }
            }
            else
            {
                throw new Exception(SharedConstants.TRANSACTION_ACTION_CANNOTINSERTORUPDATEBATCH_MESSAGE);
            }

            Transaction_InitOpenCloseAmountsTenders();
        }
        #endregion
    }
}
