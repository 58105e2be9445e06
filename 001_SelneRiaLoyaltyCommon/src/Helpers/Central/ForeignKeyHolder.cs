/*
 * Records, for each synced entry, the sync GUID of a foreign row it points to. Each value is keyed
 * by four things: the entry's GUID, the foreign table name, the column used to fetch that row, and
 * an optional property name. A static map from model interface type to table and fetch column lets
 * callers pass just the two models. The foreign model's type argument then picks the table and
 * column. Lookups of a key that was never set return Guid.Empty. The transaction overloads build
 * the foreign GUID from a transaction number through SyncGuidHelpers instead of reading it from a
 * model.
 */
using SelneRia.CustomExtension.Framework.Helpers.Central;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Extensions;
using System;
using System.Collections.Generic;

namespace SelneRia.Loyalty.Common.Helpers.Central
{
    /// <summary>
    /// A struct, so dictionary keys compare by the values of all four fields; setting an identical
    /// combination again replaces the earlier GUID rather than adding a second entry.
    /// </summary>
    public struct ForeignKeyField
    {
        public Guid EntryGuid { get; set; }
        public string ForeignTable { get; set; }
        public string Fetch { get; set; }
        public string Property { get; set; }
    }

    public class ForeignKeyHolder : Dictionary<ForeignKeyField, Guid>
    {
        /// <summary>
        /// Maps an interface type to a pair of (table name, fetch column); Batch and Transaction
        /// are fetched by a number column, while the others use ID.
        /// </summary>
        private static Dictionary<Type, Tuple<string, string>> foreignTable = new Dictionary<Type, Tuple<string, string>>()
        {
            {typeof(ICashier), new Tuple<string, string>("Cashier", "ID")},
            {typeof(IBatch), new Tuple<string, string>("Batch", "BatchNumber")},
            {typeof(IReasonCode), new Tuple<string, string>("ReasonCode", "ID")},
            {typeof(IItem), new Tuple<string, string>("Item", "ID")},
            {typeof(ISalesRep), new Tuple<string, string>("SalesRep", "ID")},
            {typeof(ISalesTax), new Tuple<string, string>("Tax", "ID")},
            {typeof(ITender), new Tuple<string, string>("Tender", "ID")},
            {typeof(IShippingAddress), new Tuple<string, string>("ShipTo", "ID")},
            {typeof(ICustomer), new Tuple<string, string>("Customer", "ID")},
            {typeof(ITransactionItem), new Tuple<string, string>("TransactionEntry", "ID")},
            {typeof(IOrderHistory), new Tuple<string, string>("OrderHistory", "ID")},
            {typeof(IPayment), new Tuple<string, string>("Payment", "ID")},
            {typeof(IDropPayout), new Tuple<string, string>("DropPayout", "ID")},
            {typeof(ITransaction), new Tuple<string, string>("Transaction", "TransactionNumber")},
            {typeof(IOrder), new Tuple<string, string>("Order", "ID")}
        };

        /// <summary>
        /// The map is static and shared by every holder; Dictionary.Add throws ArgumentException if
        /// T is already registered, including the built-in types.
        /// </summary>
        public static void RegisterForeignTable<T>(string tableName, string fetch)
        {
            foreignTable.Add(typeof(T), new Tuple<string, string>(tableName, fetch));
        }

        /// <summary>
        /// Uses an empty property name, so it only finds values stored without a property name.
        /// </summary>
        public Guid GetForeignSyncGuid(Guid entrySyncGuid, string foreignTable, string fetch)
        {
            return this.GetForeignSyncGuid(entrySyncGuid, foreignTable, fetch, string.Empty);
        }

        public Guid GetForeignSyncGuid(Guid entrySyncGuid, string foreignTable, string fetch, string propertyName)
        {
            ForeignKeyField fKeyField = new ForeignKeyField
            {
                EntryGuid = entrySyncGuid,
                ForeignTable = foreignTable,
                Fetch = fetch,
                Property = propertyName
            };

            // Any unmatched combination, including one differing only in Property, yields
            // Guid.Empty.
            if (ContainsKey(fKeyField))
                return this[fKeyField];

            return Guid.Empty;
        }

        public void SetForeignSyncGuid(Guid entrySyncGuid, string foreignTable, string fetch, Guid foreignSyncGuid)
        {
            this.SetForeignSyncGuid(entrySyncGuid, foreignTable, fetch, foreignSyncGuid, string.Empty);
        }

        public void SetForeignSyncGuid(Guid entrySyncGuid, string foreignTable, string fetch, Guid foreignSyncGuid, string propertyName)
        {
            ForeignKeyField fKeyField = new ForeignKeyField
            {
                EntryGuid = entrySyncGuid,
                ForeignTable = foreignTable,
                Fetch = fetch,
                Property = propertyName
            };
            // The indexer adds or overwrites, so the last call for a key wins.
            this[fKeyField] = foreignSyncGuid;
        }

        public void SetForeignSyncGuid<T>(IModel model, T foreignModel) where T : IModel
        {
            this.SetForeignSyncGuid<T>(model, foreignModel, string.Empty);
        }

        /// <summary>
        /// The lookup uses the compile-time type argument T, not the object's runtime type. For
        /// example, SetForeignSyncGuid&lt;ICustomer&gt;(entry, customer) stores the customer's GUID
        /// under ("Customer", "ID"). A concrete class used as T that was never registered throws
        /// NotImplementedException.
        /// </summary>
        public void SetForeignSyncGuid<T>(IModel model, T foreignModel, string propertyName) where T : IModel
        {
            if (foreignTable.ContainsKey(typeof(T)))
            {
                this.SetForeignSyncGuid(model.GetSyncGuid(), foreignTable[typeof(T)].Item1, foreignTable[typeof(T)].Item2, foreignModel.GetSyncGuid(), propertyName);
            }
            else
            {
                throw new NotImplementedException(string.Format("The definiation of model {0} is not implemented", typeof(T)));
            }
        }

        /// <summary>
        /// A null transaction stores nothing. The table and fetch pair matches the ITransaction map
        /// entry, but the GUID comes from the transaction number.
        /// </summary>
        public void SetForeignSyncGuid(IModel model, ITransaction transaction)
        {
            if (transaction == null)
                return;
            var guid = SyncGuidHelpers.GetTransactionSyncGuidFromTransactionNumber(transaction.Transaction_Number);
            this.SetForeignSyncGuid(model.GetSyncGuid(), "Transaction", "TransactionNumber", guid);
        }

        /// <summary>
        /// Only the transaction's null check uses it; the GUID is derived from
        /// overrideTransactionNumber instead of the transaction's own number.
        /// </summary>
        public void SetForeignSyncGuid(IModel model, ITransaction transaction, int overrideTransactionNumber)
        {
            if (transaction == null)
                return;
            var guid = SyncGuidHelpers.GetTransactionSyncGuidFromTransactionNumber(overrideTransactionNumber);
            this.SetForeignSyncGuid(model.GetSyncGuid(), "Transaction", "TransactionNumber", guid);
        }
    }
}
