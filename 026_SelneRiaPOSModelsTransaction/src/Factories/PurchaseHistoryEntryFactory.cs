/*
 * Reads and writes purchase line entries stored in the TransactionEntry table, using an extendable
 * factory base that pairs each entry model with an extension model. The loaders build
 * parameterized commands, and most of them pass each entry through UpdateModel, which resolves
 * item, reason code and sales rep references through the Transaction service and rounds the
 * prices. Held sales come from TransactionHoldEntry, either through TransactionHoldEntryFactory
 * plus Convert or through a direct query that renames QuantityPurchased to Quantity, so they come
 * out as the same entry type. The two write methods report success and error text in a tuple
 * instead of throwing.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Utilities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class PurchaseHistoryEntryFactory : ExtendableModelFactoryBase<IPurchaseHistoryEntry, PurchaseHistoryEntryModel, IPurchaseHistoryEntryExt, PurchaseHistoryEntryExtModel>, IPurchaseHistoryEntryFactory
    {
        #region Constants

        /// <summary>
        /// Returns at most one line of the transaction. Because there is no ORDER BY, which line
        /// comes back when there are several is left to the database.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_SINGLE_BY_TRANSACTIONNUMBER = "SELECT TOP(1) * FROM [TransactionEntry] " +
                                                                        " WHERE [TransactionNumber]=@TransactionNumber";


        /// <summary>
        /// Joins each line of the customer's history to its transaction and item. Newest
        /// transactions come first, and lines at the same time are ordered by item lookup code,
        /// descending. Only the listed columns are read.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_MULTIPLE_BY_CUSTOMERID = "select t.time as TransactionTime, t.TransactionNumber, t.ReferenceNumber as ReferenceNumber, te.Price,\r\n" +
"        i.ItemLookupCode as ItemLookupCode, i.Description as [Description], te.Quantity\r\n" +
"        from TransactionEntry te left join [Transaction] t   on\r\n" +
"        t.TransactionNumber=te.TransactionNumber\r\n" +
"        left join Customer c on t.CustomerID=c.ID\r\n" +
"        left join Item i on te.ItemID=i.ID\r\n" +
"        where t.CustomerID=@CUSTOMERID\r\n" +
"        order by t.Time desc, i.ItemLookupCode desc";

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_MULTIPLE_BY_TRANSACTIONNUMBER = "SELECT * FROM [TransactionEntry] " +
                                                                        " WHERE [TransactionNumber]=@TransactionID";

        /// <summary>
        /// Reads a held line by its ID. Aliasing QuantityPurchased as Quantity lets the hold row
        /// map onto the entry's Quantity field, the same renaming that Convert performs.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_SELECT_SINGLE_BY_ID_FOR_HOLD = "SELECT TOP(1) QuantityPurchased as Quantity, * FROM [TransactionHoldEntry] " +
                                                               " WHERE [ID]=@ID";

        /// <summary>
        /// A format string, not a parameterized command: {0} takes the detail ID and {1} the entry
        /// ID.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Minor performance impact because there is no other constructor and no chance to refactor this, because implements interface method")]
        private const string SQL_UPDATE_DETAILID = "UPDATE [TransactionEntry]" +
                                                  " SET [DetailID] = {0} " +
                                                  " WHERE [ID]= {1}";

        #endregion

        #region Constructor

        private PurchaseHistoryEntryFactory()
        {
        }

        #endregion

        #region Properties

        protected override string TableName
        {
            get { return "TransactionEntry"; }
        }

        #endregion

        #region IPurchaseHistoryEntryFactory Members

        /// <summary>
        /// Unlike the collection loaders, this returns the entry without calling UpdateModel, so
        /// its item and reason references are not resolved.
        /// </summary>
        public IPurchaseHistoryEntry GetByTransactionNumber(int transactionNumber)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_SINGLE_BY_TRANSACTIONNUMBER);
            cmd.Parameters.AddWithValue("@TransactionNumber", transactionNumber);
            return OnGetFirstModel(cmd);
        }

        /// <summary>
        /// These rows are not passed through UpdateModel either; they carry only the report columns
        /// selected in the query.
        /// </summary>
        public IEnumerable<IPurchaseHistoryEntry> GetCollectionByCustomerID(int customerID)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_MULTIPLE_BY_CUSTOMERID);
            cmd.Parameters.AddWithValue("@CUSTOMERID", customerID);
            return OnExecuteQuery(cmd);
        }

        /// <summary>
        /// Every loaded entry is enriched by UpdateModel before the collection is returned.
        /// </summary>
        public IEnumerable<IPurchaseHistoryEntry> GetCollectionByTransactionNumber(int transactionNumber)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_MULTIPLE_BY_TRANSACTIONNUMBER);
            cmd.Parameters.AddWithValue("@TransactionID", transactionNumber);

            IEnumerable<IPurchaseHistoryEntry> col = OnExecuteQuery(cmd);
            foreach (IPurchaseHistoryEntry entry in col)
            {
                UpdateModel(entry);
            }
            return col;
        }

        /// <summary>
        /// Held lines are read through TransactionHoldEntryFactory, then converted and enriched one
        /// by one, so a hold comes back in the same shape as a finished transaction. The result is
        /// a new list in hold-entry order.
        /// </summary>
        public IEnumerable<IPurchaseHistoryEntry> GetCollectionByTransactionNumberForHold(int transactionNumber)
        {
            IEnumerable<ITransactionHoldEntry> collection = TransactionHoldEntryFactory.Instance.GetCollectionByTransactionNumber(transactionNumber);
            List<IPurchaseHistoryEntry> col = new List<IPurchaseHistoryEntry>();
            foreach (ITransactionHoldEntry holdEntry in collection)
            {
                IPurchaseHistoryEntry newEntry = this.Convert(holdEntry);
                this.UpdateModel(newEntry);
                col.Add(newEntry);
            }

            return col;
        }

        /// <summary>
        /// Returns null when no entry has that ID; otherwise the entry is enriched before it is
        /// returned.
        /// </summary>
        public IPurchaseHistoryEntry GetFullByID(int id)
        {
            IPurchaseHistoryEntry entry = GetByID(id);
            if (entry == null)
            {
                return null;
            }
            UpdateModel(entry);
            return entry;
        }

        /// <summary>
        /// Same as GetFullByID, but reads the held-line table through the aliased query.
        /// </summary>
        public IPurchaseHistoryEntry GetFullByTransactionHoldIDForTransactionHold(int id)
        {
            SqlCommand cmd = new SqlCommand(SQL_SELECT_SINGLE_BY_ID_FOR_HOLD);
            cmd.Parameters.AddWithValue("@ID", id);
            IPurchaseHistoryEntry entry = OnGetFirstModel(cmd);
            if (entry == null)
            {
                return null;
            }
            UpdateModel(entry);
            return entry;
        }

        /// <summary>
        /// Runs one UPDATE per model in enumeration order. The first failure stops the loop and
        /// returns false with the exception text, and nothing here undoes the updates already made.
        /// An empty sequence returns true.
        /// </summary>
        public async Task<Tuple<bool, string>> SaveDetailIDAsync(IEnumerable<IPurchaseHistoryEntry> models)
        {
            try
            {
                foreach (IPurchaseHistoryEntry model in models)
                {
                    OnExecuteNonQuery(string.Format(SQL_UPDATE_DETAILID, model.DetailID, model.ID));
                }
                return new Tuple<bool, string>(true, String.Empty);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, string>(false, ex.ToString());
            }
        }

        /// <summary>
        /// Passes the whole collection to DataMapping for the TransactionEntry table on the default
        /// connection. Its bool result is returned as is, and an exception becomes false with its
        /// text.
        /// </summary>
        public async Task<Tuple<bool, string>> InsertBulk(IEnumerable<IPurchaseHistoryEntry> models)
        {
            try
            {
                bool result = DataMapping.InsertBulkData(RHSettingsBase.ConnectionString, models, "TransactionEntry", null, false);
                return new Tuple<bool, string>(result, String.Empty);
            }
            catch (Exception ex)
            {
                return new Tuple<bool, string>(false, ex.ToString());
            }
        }

        /// <summary>
        /// Fills reference properties from their stored IDs and rounds the prices. A null entry or
        /// a missing Transaction service leaves the entry untouched, prices included.
        /// </summary>
        private void UpdateModel(IPurchaseHistoryEntry purchaseHistoryEntry)
        {
            if (purchaseHistoryEntry == null || Transaction == null)
            {
                return;
            }
            // A positive ItemID is loaded from the cache, except on charge lines, which get no
            // Item in this branch.
            if (purchaseHistoryEntry.ItemID > 0)
            {
                if (purchaseHistoryEntry.ItemType != ItemType.Charge)
                {
                    purchaseHistoryEntry.Item = Transaction.Item_GetByIDFromCacheVault(purchaseHistoryEntry.ItemID);
                }
            }
            else if (purchaseHistoryEntry.ItemID < 0 && purchaseHistoryEntry.ItemType == ItemType.Charge)
            {
                // On a charge line, a negative ItemID holds the charge ID negated: ItemID -7 loads
                // charge 7, and an Item is built from it at the line's price. An ItemID of 0 gets
                // no Item.
                ICharge charge = ChargeFactory.Instance.GetByID(purchaseHistoryEntry.ItemID * -1);
                purchaseHistoryEntry.Item = Transaction.Item_CreateFromCharge(charge, 1, purchaseHistoryEntry.Price);
            }


            // A reason code ID of 0 means none, so the lookup is skipped and the property keeps
            // its current value.
            if (purchaseHistoryEntry.DiscountReasonCodeID != 0)
            {
                purchaseHistoryEntry.DiscountReasonCode = Transaction.ReasonCode_GetByID(purchaseHistoryEntry.DiscountReasonCodeID);
            }
            if (purchaseHistoryEntry.ReturnReasonCodeID != 0)
            {
                purchaseHistoryEntry.ReturnReasonCode = Transaction.ReasonCode_GetByID(purchaseHistoryEntry.ReturnReasonCodeID);
            }
            if (purchaseHistoryEntry.TaxChangeReasonCodeID != 0)
            {
                purchaseHistoryEntry.TaxChangeReason = Transaction.ReasonCode_GetByID(purchaseHistoryEntry.TaxChangeReasonCodeID);
            }

            // The same rule applies to the sales rep: an ID of 0 skips the lookup.
            if (purchaseHistoryEntry.SalesRepID != 0)
            {
                purchaseHistoryEntry.SalesRep = Transaction.SalesRep_GetByID(purchaseHistoryEntry.SalesRepID);
            }
            // Tax entries are always replaced with a new empty collection, so any that were held
            // before are dropped.
            purchaseHistoryEntry.TaxEntryCollection = new System.Collections.ObjectModel.ObservableCollection<ITaxEntry>();
            // Prices are rounded to GlobalParameters.EffectivePriceDecimalRound places, with
            // halves going away from zero. With 2 places, 1.125 becomes 1.13 and -1.125 becomes
            // -1.13.
            purchaseHistoryEntry.Price = Math.Round(purchaseHistoryEntry.Price, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero);
            purchaseHistoryEntry.BasePrice = Math.Round(purchaseHistoryEntry.BasePrice, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero);
            purchaseHistoryEntry.FullPrice = Math.Round(purchaseHistoryEntry.FullPrice, GlobalParameters.EffectivePriceDecimalRound, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Copies the listed fields of a held line into a new entry, renaming QuantityPurchased to
        /// Quantity. Fields not listed keep the model's defaults, and calling UpdateModel is left
        /// to the caller.
        /// </summary>
        private IPurchaseHistoryEntry Convert(ITransactionHoldEntry holdEntry)
        {
            IPurchaseHistoryEntry newEntry = new PurchaseHistoryEntryModel()
            {
                FullPrice = holdEntry.FullPrice,
                StoreID = holdEntry.StoreID,
                ID = holdEntry.ID,
                ItemID = holdEntry.ItemID,
                Price = holdEntry.Price,
                PriceSource = holdEntry.PriceSource,
                SalesRepID = holdEntry.SalesRepID,
                Taxable = holdEntry.Taxable,
                DetailID = holdEntry.DetailID,
                Comment = holdEntry.Comment,
                DiscountReasonCodeID = holdEntry.DiscountReasonCodeID,
                ReturnReasonCodeID = holdEntry.ReturnReasonCodeID,
                TaxChangeReasonCodeID = holdEntry.TaxChangeReasonCodeID,
                TransactionTime = holdEntry.TransactionTime,
                IsAddMoney = holdEntry.IsAddMoney,
                VoucherID = holdEntry.VoucherID,
                SerialNumber1 = holdEntry.SerialNumber1,
                SerialNumber2 = holdEntry.SerialNumber2,
                SerialNumber3 = holdEntry.SerialNumber3,
                Description = holdEntry.Description,
                ItemTaxID = holdEntry.ItemTaxID,
                ExtendedDescription = holdEntry.ExtendedDescription,
                Quantity = holdEntry.QuantityPurchased
            };
            return newEntry;
        }

        #endregion

        #region Factory Methods

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "The complexitdy is okay for this method but the tool's default is very conservative")]
        public static IPurchaseHistoryEntryFactory Instance
        {
            get
            {
                // Created on first access and reused by every later call.
                if (instance == null)
                {
                    instance = new PurchaseHistoryEntryFactory();
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// The single factory; null until Instance is first read.
        /// </summary>
        static IPurchaseHistoryEntryFactory instance;
    }
}
