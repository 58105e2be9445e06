using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Models.Transaction;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// The sales engine's jobs (026), each as the transaction runs it, through the engine's own
    /// factories on one store database. The transaction and its view model need WPF, which Mono
    /// does not have, so the steps they take are taken here in the same order.
    /// </summary>
    [Collection("POS static state")]
    public class SalesEngineTests : IClassFixture<EngineDatabase>
    {
        private readonly EngineDatabase db;

        public SalesEngineTests(EngineDatabase db)
        {
            this.db = db;
        }

        [Fact]
        public void ASalePostedWritesItsTransactionEntryTenderAndTaxRowsAndTakesTheItemsFromStock()
        {
            int itemID = NewItem("TEA-1", 2.50m, 10);
            var batch = OpenBatch();

            // Transaction_PostExecute: the header first, then its lines, stock, tax and tenders.
            var sale = new PurchaseHistoryModel { StoreID = 1, BatchNumber = batch.BatchNumber, Time = DateTime.Now, CashierID = 1, Total = 5.50m, SalesTax = 0.50m };
            Assert.True(EngineDatabase.Factory<IPurchaseHistoryFactory>("PurchaseHistoryFactory").Save(sale), "step 1");
            var line = new PurchaseHistoryEntryModel { TransactionNumber = sale.TransactionNumber, StoreID = 1, ItemID = itemID, Price = 2.50m, FullPrice = 2.50m, Quantity = 2, SalesTax = 0.50m, TransactionTime = sale.Time };
            Assert.True(EngineDatabase.Factory<IPurchaseHistoryEntryFactory>("PurchaseHistoryEntryFactory").InsertBulk(new[] { line }).Result.Item1, "step 2");
            var item = EngineDatabase.Factory<IItemFactory>("ItemFactory").GetFullByID(itemID);
            Assert.True(EngineDatabase.Factory<IItemFactory>("ItemFactory").UpdateItemQuantity(new List<IUpdatingItem> { new UpdatingItemModel(item) { Quantity = 2 } }).Item1, "step 3");
            Assert.True(EngineDatabase.Factory<ITaxEntryFactory>("TaxEntryFactory").Save(new[] { (ITaxEntry)new TaxEntryModel { TransactionNumber = sale.TransactionNumber, TransactionEntryID = line.ID, StoreID = 1, TaxID = 1, Tax = 0.50m, TaxableAmount = 5m } }), "step 4");
            Assert.True(EngineDatabase.Factory<ITenderEntryFactory>("TenderEntryFactory").Save(new[] { (ITenderEntry)new TenderEntryModel { TransactionNumber = sale.TransactionNumber, BatchNumber = batch.BatchNumber, StoreID = 1, TenderID = 1, Description = "Cash", Amount = 5.50m } }), "step 5");

            var posted = EngineDatabase.Factory<IPurchaseHistoryFactory>("PurchaseHistoryFactory").GetByTransactionNumber(sale.TransactionNumber);
            Assert.Equal(5.50m, posted.Total);
            Assert.Equal(new[] { 2.0 }, EngineDatabase.Factory<IPurchaseHistoryEntryFactory>("PurchaseHistoryEntryFactory").GetCollectionByTransactionNumber(sale.TransactionNumber).Select(e => e.Quantity));
            Assert.Equal(new[] { 0.50m }, EngineDatabase.Factory<ITaxEntryFactory>("TaxEntryFactory").GetCollectionByTransactionNumber(sale.TransactionNumber).Select(t => t.Tax));
            Assert.Equal(new[] { 5.50m }, EngineDatabase.Factory<ITenderEntryFactory>("TenderEntryFactory").GetCollectionByTransactionNumber(sale.TransactionNumber).Select(t => t.Amount));
            Assert.Equal(8.0, Convert.ToDouble(db.Scalar("SELECT Quantity FROM Item WHERE ID = @ID", new SqlParameter("@ID", itemID))));
        }

        private int NewItem(string lookupCode, decimal price, double quantity)
        {
            return Convert.ToInt32(db.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price, Quantity, TaxID) VALUES (@Code, @Code, @Price, @Quantity, 1); SELECT SCOPE_IDENTITY()",
                new SqlParameter("@Code", lookupCode), new SqlParameter("@Price", price), new SqlParameter("@Quantity", quantity)));
        }

        /// <summary>
        /// Batch_CreateNewBatch: an open batch of register 1.
        /// </summary>
        private IBatch OpenBatch()
        {
            var batch = new BatchModel { RegisterID = 1, StoreID = 1, Status = BatchStatus.BatchIsOpen, OpeningTime = DateTime.Now, LastUpdated = DateTime.Now };
            Assert.True(EngineDatabase.Factory<IBatchFactory>("BatchFactory").Save(batch), "step 6");
            return batch;
        }
    }
}
