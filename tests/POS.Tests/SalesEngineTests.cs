/*
 * Runs each sales-engine job through the engine's own factories against the one store database
 * that the EngineDatabase fixture builds, then reads the result back through those factories or
 * through raw SQL via Scalar. The helpers NewItem and OpenBatch give a test its own items and
 * batches, and most tests read back only rows tied to the IDs they made, because xUnit shares the
 * fixture across the class and does not fix the tests' order. The collection attribute keeps this
 * class from running at the same time as other classes in that collection, since ServiceProvider,
 * ConnectionHelper and the data cache are static.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Helpers.Database;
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
        /// <summary>
        /// The class fixture: xUnit builds one EngineDatabase before the first test in this class
        /// and disposes it after the last, so rows written by one test stay in the database for the
        /// others.
        /// </summary>
        private readonly EngineDatabase db;

        /// <summary>
        /// xUnit makes a new instance of this class for each test and passes the same shared
        /// fixture in each time.
        /// </summary>
        public SalesEngineTests(EngineDatabase db)
        {
            this.db = db;
        }

        /// <summary>
        /// A sale of two items at 2.50 with 0.50 tax totals 5.50, and the one cash tender matches
        /// it. The item starts with 10 in stock and the final check expects 10 − 2 = 8.
        /// </summary>
        [Fact]
        public void ASalePostedWritesItsTransactionEntryTenderAndTaxRowsAndTakesTheItemsFromStock()
        {
            // Ten in stock at 2.50 each.
            int itemID = NewItem("TEA-1", 2.50m, 10);
            var batch = OpenBatch();

            // Transaction_PostExecute: in the posting scope, the header first, then its lines, stock, tax and tenders.
            var sale = new PurchaseHistoryModel { StoreID = 1, BatchNumber = batch.BatchNumber, Time = DateTime.Now, CashierID = 1, Total = 5.50m, SalesTax = 0.50m };
            var line = new PurchaseHistoryEntryModel { StoreID = 1, ItemID = itemID, Price = 2.50m, FullPrice = 2.50m, Quantity = 2, SalesTax = 0.50m, TransactionTime = sale.Time };
            // The factories' saves in this block run in the posting scope, and the end of the
            // block is where they are committed; the abort test below shows that an aborted scope
            // keeps none of them.
            using (ConnectionHelper.Instance.StartPosting(true))
            {
                // Result blocks until the async save has finished, and Item1 is the flag the test
                // expects to be true on success.
                Assert.True(EngineDatabase.Factory<IPurchaseHistoryFactory>("PurchaseHistoryFactory").SaveAsync(sale).Result.Item1);
                // The header's save gives sale its TransactionNumber, so the line can point at it
                // only afterwards. This is why the header has to be saved first.
                line.TransactionNumber = sale.TransactionNumber;
                // The tax entry below reads line.ID after this insert, to tie the tax to this
                // line.
                Assert.True(EngineDatabase.Factory<IPurchaseHistoryEntryFactory>("PurchaseHistoryEntryFactory").InsertBulk(new[] { line }).Result.Item1);
                var item = EngineDatabase.Factory<IItemFactory>("ItemFactory").GetFullByID(itemID);
                // A Quantity of 2 is the amount sold and is taken off stock (10 − 2 = 8 at the
                // end). The return test passes −1 to put one back.
                Assert.True(EngineDatabase.Factory<IItemFactory>("ItemFactory").UpdateItemQuantity(new List<IUpdatingItem> { new UpdatingItemModel(item) { Quantity = 2 } }).Item1);
                // 0.50 tax on a taxable amount of 5.00 (two at 2.50), tied both to the transaction
                // and to its line.
                Assert.True(EngineDatabase.Factory<ITaxEntryFactory>("TaxEntryFactory").SaveAsync(new[] { (ITaxEntry)new TaxEntryModel { TransactionNumber = sale.TransactionNumber, TransactionEntryID = line.ID, StoreID = 1, TaxID = 1, Tax = 0.50m, TaxableAmount = 5m } }).Result.Item1);
                Assert.True(EngineDatabase.Factory<ITenderEntryFactory>("TenderEntryFactory").SaveAsync(new[] { (ITenderEntry)new TenderEntryModel { TransactionNumber = sale.TransactionNumber, BatchNumber = batch.BatchNumber, StoreID = 1, TenderID = 1, Description = "Cash", Amount = 5.50m } }).Result.Item1);
            }
            // Called once the posting scope has ended, before anything is read back.
            ConnectionHelper.Instance.StopDefer();

            // The header, its lines, its taxes and its tenders are each read back by the new
            // transaction number, so only this sale's rows are compared.
            var posted = EngineDatabase.Factory<IPurchaseHistoryFactory>("PurchaseHistoryFactory").GetByTransactionNumber(sale.TransactionNumber);
            Assert.Equal(5.50m, posted.Total);
            Assert.Equal(new[] { 2.0 }, EngineDatabase.Factory<IPurchaseHistoryEntryFactory>("PurchaseHistoryEntryFactory").GetCollectionByTransactionNumber(sale.TransactionNumber).Select(e => e.Quantity));
            Assert.Equal(new[] { 0.50m }, EngineDatabase.Factory<ITaxEntryFactory>("TaxEntryFactory").GetCollectionByTransactionNumber(sale.TransactionNumber).Select(t => t.Tax));
            Assert.Equal(new[] { 5.50m }, EngineDatabase.Factory<ITenderEntryFactory>("TenderEntryFactory").GetCollectionByTransactionNumber(sale.TransactionNumber).Select(t => t.Amount));
            // Stock is read with raw SQL rather than through ItemFactory. 10 − 2 = 8.
            Assert.Equal(8.0, Convert.ToDouble(db.Scalar("SELECT Quantity FROM Item WHERE ID = @ID", new SqlParameter("@ID", itemID))));
        }

        /// <summary>
        /// Checks that an aborted posting scope keeps nothing it saved, and that a new StartPosting
        /// afterwards opens a working scope instead of one left in the aborted state.
        /// </summary>
        [Fact]
        public void APostingWhoseTransactionAbortsLeavesNoRowAndTheNextPostingIsCommitted()
        {
            var batch = OpenBatch();
            var sales = EngineDatabase.Factory<IPurchaseHistoryFactory>("PurchaseHistoryFactory");

            // The posting's transaction aborts (as a deadlock victim's does): the end of its scope
            // throws, which Transaction_PostExecute catches, and Transaction_Post posts again.
            Assert.Throws<TransactionAbortedException>(() =>
            {
                // The first posting saves a header of 1.00 inside the scope and then aborts.
                using (ConnectionHelper.Instance.StartPosting(true))
                {
                    Assert.True(sales.SaveAsync(new PurchaseHistoryModel { StoreID = 1, BatchNumber = batch.BatchNumber, Time = DateTime.Now, CashierID = 1, Total = 1m }).Result.Item1);
                    // After this rollback the test expects the end of the using block to throw
                    // TransactionAbortedException, which Assert.Throws catches.
                    Transaction.Current.Rollback();
                }
            });
            // A fresh posting scope on the same batch, which has to commit normally even though
            // the one before it aborted.
            using (ConnectionHelper.Instance.StartPosting(true))
            {
                Assert.True(sales.SaveAsync(new PurchaseHistoryModel { StoreID = 1, BatchNumber = batch.BatchNumber, Time = DateTime.Now, CashierID = 1, Total = 2m }).Result.Item1);
            }

            // Only the second header remains, so the batch sums to 2.00 and not 1.00 + 2.00 =
            // 3.00. The batch is new to this test, so no other test's rows are counted.
            Assert.Equal(2m, Convert.ToDecimal(db.Scalar("SELECT SUM(Total) FROM [Transaction] WHERE BatchNumber = @Batch", new SqlParameter("@Batch", batch.BatchNumber))));
        }

        [Fact]
        public void ASaleHeldIsRecalledWithItsLinesAndLeavesTheHoldList()
        {
            // Five in stock at 6.00. The held line is for three of them at a lower 5.50.
            int itemID = NewItem("MUG-1", 6m, 5);
            var holds = EngineDatabase.Factory<ITransactionHoldFactory>("TransactionHoldFactory");

            // Transaction_PutOnHold, then Transaction_RecallFromHold.
            var hold = new TransactionHoldModel { StoreID = 1, TransactionType = TransactionType.Sales, HoldComment = "table 4", Taxable = true, BatchNumber = OpenBatch().BatchNumber, TransactionTime = DateTime.Now, ExpirationOrDueDate = DateTime.Now };
            // Save gives the hold its ID, and the entry below uses that ID as its
            // TransactionHoldID.
            Assert.True(holds.Save(hold));
            Assert.True(EngineDatabase.Factory<ITransactionHoldEntryFactory>("TransactionHoldEntryFactory").Save(
                new TransactionHoldEntryModel { TransactionHoldID = hold.ID, StoreID = 1, ItemID = itemID, Description = "Mug", QuantityPurchased = 3, QuantityReserved = 3, Price = 5.50m, FullPrice = 6m }));
            // IsOnHold takes no argument, so it reports on holds in general rather than on this
            // hold. The false after Delete holds only because no other test here leaves a hold row
            // behind.
            Assert.True(holds.IsOnHold());

            // The recall reads the hold's entries as purchase-history lines keyed by the hold's
            // ID, and Single requires exactly one.
            var recalled = EngineDatabase.Factory<IPurchaseHistoryEntryFactory>("PurchaseHistoryEntryFactory").GetCollectionByTransactionNumberForHold(hold.ID).Single();
            // Quantity comes back as the double 3.0 from QuantityPurchased, and Price is the held
            // 5.50 rather than FullPrice 6.00.
            Assert.Equal(new object[] { itemID, 3.0, 5.50m }, new object[] { recalled.ItemID, recalled.Quantity, recalled.Price });
            Assert.True(holds.Delete(hold.ID));
            Assert.False(holds.IsOnHold());
        }

        [Fact]
        public void AReturnPostsTheLineNegativeAndPutsTheItemBackInStock()
        {
            // Four in stock. The sale below never calls UpdateItemQuantity, so only the return
            // changes stock, and the check expects 4 + 1 = 5.
            int itemID = NewItem("LAMP-1", 20m, 4);
            var batch = OpenBatch();
            var sales = EngineDatabase.Factory<IPurchaseHistoryFactory>("PurchaseHistoryFactory");
            var entries = EngineDatabase.Factory<IPurchaseHistoryEntryFactory>("PurchaseHistoryEntryFactory");
            var sale = new PurchaseHistoryModel { StoreID = 1, BatchNumber = batch.BatchNumber, Time = DateTime.Now, CashierID = 1, Total = 20m };
            // Save gives sale its TransactionNumber, which the line and the later recall use.
            Assert.True(sales.Save(sale));
            Assert.True(entries.InsertBulk(new[] { new PurchaseHistoryEntryModel { TransactionNumber = sale.TransactionNumber, StoreID = 1, ItemID = itemID, Price = 20m, Quantity = 1 } }).Result.Item1);

            // Transaction_RecallForReturnOrVoid finds the sale; the return is a new transaction
            // that recalls it, its line negative.
            var original = sales.GetByTransactionNumber(sale.TransactionNumber);
            // The sale's one line is read back so that its item, price and quantity can be copied
            // into the refund.
            var bought = entries.GetCollectionByTransactionNumber(original.TransactionNumber).Single();
            // RecallID points the refund at the sale it returns, RecallType marks it as a return,
            // and its total is −20.00.
            var refund = new PurchaseHistoryModel { StoreID = 1, BatchNumber = batch.BatchNumber, Time = DateTime.Now, CashierID = 1, Total = -20m, RecallID = original.TransactionNumber, RecallType = RecallType.ReturnType };
            Assert.True(sales.Save(refund));
            // The bought quantity negated, giving −1.
            Assert.True(entries.InsertBulk(new[] { new PurchaseHistoryEntryModel { TransactionNumber = refund.TransactionNumber, StoreID = 1, ItemID = bought.ItemID, Price = bought.Price, Quantity = -bought.Quantity } }).Result.Item1);
            var item = EngineDatabase.Factory<IItemFactory>("ItemFactory").GetFullByID(itemID);
            // A Quantity of −1 puts one unit back, the opposite of the sale test's 2: 4 − (−1) =
            // 5.
            Assert.True(EngineDatabase.Factory<IItemFactory>("ItemFactory").UpdateItemQuantity(new List<IUpdatingItem> { new UpdatingItemModel(item) { Quantity = -1 } }).Item1);

            // Looking up by RecallID finds the transactions that recall the sale, and here that is
            // only the refund.
            Assert.Equal(new[] { refund.TransactionNumber }, sales.GetCollectionByRecallID(original.TransactionNumber).Select(t => t.TransactionNumber));
            Assert.Equal(5.0, Convert.ToDouble(db.Scalar("SELECT Quantity FROM Item WHERE ID = @ID", new SqlParameter("@ID", itemID))));
        }

        /// <summary>
        /// Opens a batch, adds one 11.00 cash sale to the batch and to its cash totals row, enters
        /// a closing amount and closes the batch. It then checks the figures the X report reads
        /// back.
        /// </summary>
        [Fact]
        public void ABatchOpenedAndClosedKeepsItsSalesAndTenderTotalsForTheXReport()
        {
            var batches = EngineDatabase.Factory<IBatchFactory>("BatchFactory");
            var tenderTotals = EngineDatabase.Factory<ITenderTotalsFactory>("TenderTotalsFactory");
            // Batch_CreateNewBatch: the batch with a zeroed totals row for each active tender.
            var batch = OpenBatch(registerID: 2);
            // A tender is inserted with raw SQL for this batch's totals row, and SCOPE_IDENTITY
            // returns its new ID.
            int cashID = Convert.ToInt32(db.Scalar("INSERT INTO Tender (Code, Description) VALUES ('CASH', 'Cash'); SELECT SCOPE_IDENTITY()"));
            Assert.True(tenderTotals.Save(new TenderTotalsModel { BatchNumber = batch.BatchNumber, StoreID = 1, TenderID = cashID }));
            // Register 2 is used only here. The other tests open their batches on register 1 and
            // never close them, so this batch is the only one this lookup can find.
            Assert.Equal(batch.BatchNumber, batches.GetCurrentOpenBatch(2).BatchNumber);

            // A sale of 11.00 with 1.00 tax, as Transaction_PostExecute adds it to the batch.
            batch.Sales += 10m;
            // 10.00 in sales plus 1.00 tax gives SalesPlusTax 11.00, from one customer.
            batch.Tax += 1m;
            batch.SalesPlusTax += 11m;
            batch.CustomerCount += 1;
            // The batch's totals are stored on the batch row itself, so they are saved together
            // with the batch.
            Assert.True(batches.Save(batch));
            var cash = tenderTotals.GetByBatchNumberAndTenderId(batch.BatchNumber, cashID);
            // Shift takes the 11.00 tendered in cash during the shift, and Count takes the one
            // tender.
            cash.Shift += 11m;
            cash.Count += 1;
            Assert.True(tenderTotals.Save(cash));

            // Closing amounts entered, then Batch_Close.
            tenderTotals.UpdateOpenOrClose(batch.BatchNumber, cashID, 11m, false);
            // Status and closing time are saved together, and once they are saved
            // GetCurrentOpenBatch(2) no longer returns this batch.
            batch.Status = BatchStatus.Close;
            batch.ClosingTime = DateTime.Now;
            Assert.True(batches.Save(batch));

            var x = batches.GetByBatchNumber(batch.BatchNumber);
            Assert.Equal(new object[] { 10m, 1m, 11m, 1, BatchStatus.BatchIsClosed }, new object[] { x.Sales, x.Tax, x.SalesPlusTax, x.CustomerCount, x.Status });
            var totals = tenderTotals.GetCollectionByBatchNumber(batch.BatchNumber).Single();
            // Close reads 11.00 afterwards, so passing false to UpdateOpenOrClose writes the
            // closing amount rather than the opening one. Shift and Count keep the sale's 11.00
            // and 1.
            Assert.Equal(new object[] { 11m, 11m, 1 }, new object[] { totals.Shift, totals.Close, totals.Count });
            Assert.Null(batches.GetCurrentOpenBatch(2));
        }

        [Fact]
        public void ACustomerSavedIsFoundByAccountNumberAndName()
        {
            // A customer saved with an account number and a price level is then found both by its
            // exact account number and by part of its last name.
            var customers = EngineDatabase.Factory<ICustomerFactory>("CustomerFactory");
            var customer = new CustomerModel { AccountNumber = "C-1001", FirstName = "Ada", LastName = "Lovelace", City = "London", PriceLevel = PriceLevel.LevelB };
            Assert.True(customers.Save(customer));

            // GetCustomerFull looks the customer up by account number.
            Assert.Equal("Lovelace", customers.GetCustomerFull("C-1001").LastName);
            // Part of the last name is enough for the lookup collection to find the customer.
            Assert.Equal(new[] { "C-1001" }, customers.GetLookupCollectionFull("Lovel").Select(c => c.AccountNumber));
        }

        [Fact]
        public void AVoucherSoldIsRedeemedDownToItsBalance()
        {
            var vouchers = EngineDatabase.Factory<IVoucherFactory>("VoucherFactory");
            var voucherEntries = EngineDatabase.Factory<IVoucherEntryFactory>("VoucherEntryFactory");
            // Sold: the voucher with its value and a first entry of that value.
            var voucher = new Voucher { Number = "V-5001", Balance = 25m, ItemID = NewItem("GIFT-25", 25m, 0), StoreID = 1, ExpirationDate = DateTime.Now.AddYears(1) };
            Assert.True(vouchers.Save(voucher));
            // The first entry records the 25.00 sold. Later entries record changes, and a
            // redemption's change is negative.
            Assert.True(voucherEntries.Save(new VoucherEntry { VoucherID = voucher.ID, Amount = 25m, Date = DateTime.Now, StoreID = 1 }));

            // Redeemed as a tender of 10.00 (Voucher_PostRedeem): the balance goes down and an entry records it.
            var redeemed = vouchers.GetCollectionByNumber("V-5001").Single();
            // 25.00 − 10.00 = 15.00.
            redeemed.Balance -= 10m;
            Assert.True(vouchers.Save(redeemed));
            Assert.True(voucherEntries.Save(new VoucherEntry { VoucherID = redeemed.ID, Amount = -10m, Date = DateTime.Now, StoreID = 1 }));

            Assert.Equal(15m, vouchers.GetCollectionByNumber("V-5001").Single().Balance);
            // The entries keep the history, 25.00 and then −10.00, and their sum equals the
            // balance of 15.00.
            Assert.Equal(new[] { 25m, -10m }, voucherEntries.GetCollectionByVoucherID(voucher.ID).Select(e => e.Amount));
        }

        [Fact]
        public void ACashierClockedInAndOutHasTheShiftRecorded()
        {
            var clock = EngineDatabase.Factory<ITimeClockFactory>("TimeClockFactory");
            // Clocked in eight hours ago with no TimeOut yet, so the shift is still open.
            var shift = new TimeClockModel { CashierID = 7, StoreID = 1, TimeIn = DateTime.Now.AddHours(-8) };
            Assert.True(clock.Save(shift));
            // No other test uses cashier 7, so Single finds only this shift.
            var open = clock.GetCollectionByCashierID(7).Single();
            Assert.Null(open.TimeOut);

            // Clocking out sets TimeOut on the same row. Single afterwards shows that saving did
            // not add a second row.
            open.TimeOut = DateTime.Now;
            Assert.True(clock.Save(open));
            Assert.NotNull(clock.GetCollectionByCashierID(7).Single().TimeOut);
        }

        /// <summary>
        /// Cashier 101 is inserted with raw SQL. Privileges is a bit mask with only NoSale's bit
        /// set (1 shifted left by NoSale's value), so NoSale is granted and Exit is not.
        /// </summary>
        [Fact]
        public void ACashierSignsInWithTheirPasswordAndAWrongOneCountsAFailedAttempt()
        {
            // SecurityModel, as the sign-in dialog (055) calls it.
            db.Scalar("INSERT INTO Cashier (Number, Name, Password, Privileges) VALUES ('101', 'Pat', 'secret', @Privileges)",
                new SqlParameter("@Privileges", 1 << (int)UserPrivilegesEnum.NoSale));
            var security = new SecurityModel();

            Assert.True(security.Security_ValidatePassword("101", "secret", false));
            // A wrong password gives null rather than false.
            Assert.Null(security.Security_ValidatePassword("101", "wrong", false));
            // Passing false records one failed attempt on the cashier read by number, and reading
            // the cashier again shows FailedLoginCounter at 1.
            security.Security_UpdateCashier(false, security.Security_GetCashierByCashierNumber("101"));

            var cashier = security.Security_GetCashierByCashierNumber("101");
            Assert.Equal(1, cashier.FailedLoginCounter);
            Assert.True(security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.NoSale, cashier));
            Assert.False(security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.Exit, cashier));
        }

        /// <summary>
        /// An item tax's SalesTaxCollection comes from its filled tax slots, in slot order, using
        /// the cached sales taxes.
        /// </summary>
        [Fact]
        public void AnItemTaxIsTheSalesTaxesOfItsFilledSlotsInSlotOrder()
        {
            // GST at 5% and PST at 7%, each given its own new ID.
            int gst = Convert.ToInt32(db.Scalar("INSERT INTO Tax (Code, Description, Percentage) VALUES ('GST', 'GST', 5); SELECT SCOPE_IDENTITY()"));
            int pst = Convert.ToInt32(db.Scalar("INSERT INTO Tax (Code, Description, Percentage) VALUES ('PST', 'PST', 7); SELECT SCOPE_IDENTITY()"));
            // Slot 1 holds PST, slot 2 is empty (0) and slot 3 holds GST. The expected order, PST
            // then GST, therefore follows the slots and not the inserts. With Options set to 2,
            // the test expects ComputeTaxOnCostInsteadOfPrice to be true.
            int itemTaxID = Convert.ToInt32(db.Scalar("INSERT INTO ItemTax (Description, Options, TaxID01, TaxID02, TaxID03) VALUES ('Both', 2, @PST, 0, @GST); SELECT SCOPE_IDENTITY()",
                new SqlParameter("@PST", pst), new SqlParameter("@GST", gst)));

            // The sales taxes are registered and loaded into the engine's cache after the inserts
            // above, so the cache holds GST and PST when the item tax is read.
            EngineDatabase.Cache<SalesTaxModel>("SalesTaxFactory");
            var itemTax = EngineDatabase.Factory<IItemTaxFactory>("ItemTaxFactory").GetByID(itemTaxID);

            Assert.Equal(new[] { "PST", "GST" }, itemTax.SalesTaxCollection.Select(t => t.Code));
            Assert.True(itemTax.ComputeTaxOnCostInsteadOfPrice);
        }

        [Fact]
        public void AQuantityDiscountPricesEachPriceLevelFromItsOwnPriceOrTheItemsLevelPrice()
        {
            // Tier 1 at 3 units: a regular price of 2.00, level A at 0 (none of its own), level B
            // at 1.80, and no level C price given.
            int discountID = Convert.ToInt32(db.Scalar("INSERT INTO QuantityDiscount (Description, Type, DiscountOddItems, Quantity1, Price1, Price1A, Price1B) VALUES ('3 for less', @Type, 1, 3, 2.00, 0, 1.80); SELECT SCOPE_IDENTITY()",
                new SqlParameter("@Type", (int)QuantityDiscountType.UnitAmount)));
            int itemID = NewItem("SOAP-1", 2.50m, 10);
            // The item's own level-A price of 2.20, which level A falls back to, and the link from
            // the item to the discount.
            db.Scalar("UPDATE Item SET PriceA = 2.20, QuantityDiscountID = @DiscountID WHERE ID = @ID", new SqlParameter("@DiscountID", discountID), new SqlParameter("@ID", itemID));

            // Cached after the discount row exists, so the full item can find it through its
            // QuantityDiscountID.
            EngineDatabase.Cache<QuantityDiscountModel>("QuantityDiscountFactory");
            var schema = EngineDatabase.Factory<IItemFactory>("ItemFactory").GetFullByID(itemID).SchemaDiscount;

            // Level A has no quantity price of its own and takes the item's level-A price; level C
            // has neither and takes the regular price.
            Assert.Equal(new[] { 2.00m, 2.20m, 1.80m, 2.50m }, new[] { schema.Price1, schema.Price1A, schema.Price1B, schema.Price1C });
        }

        [Fact]
        public void ACashierLockedOutAfterFailedSignInsStaysLockedOut()
        {
            // Cashier 102 is inserted with raw SQL, with only a number, a name and a password.
            db.Scalar("INSERT INTO Cashier (Number, Name, Password) VALUES ('102', 'Sam', 'secret')");
            var cashiers = EngineDatabase.Factory<ICashierFactory>("CashierFactory");
            // Security_UpdateCashier: the first failed attempt makes the cashier's CashierExt row,
            // the one that uses up the attempts locks the account.
            var cashier = cashiers.GetByNumber("102");
            cashier.FailedLoginCounter = 1;
            Assert.True(cashiers.Save(cashier));
            // Read again after the first save, so the second change starts from the stored state
            // that the first save made.
            cashier = cashiers.GetByNumber("102");
            // Three failed attempts with Lockout set, as the save that uses up the attempts writes
            // them.
            cashier.FailedLoginCounter = 3;
            cashier.Lockout = true;
            Assert.True(cashiers.Save(cashier));

            // Lockout has to survive the save and a fresh read by number.
            Assert.True(cashiers.GetByNumber("102").Lockout);
        }

        [Fact]
        public void AnItemWithExtendedPropertiesButNoWholeNumberLoadsInFull()
        {
            int itemID = NewItem("PEN-1", 1.20m, 10);
            // One text property, Colour = Blue, stored as XML in ItemExt against the item's ID.
            db.Scalar("INSERT INTO ItemExt (ItemId, XmlData) VALUES (@ID, '<ExtendedProperties><Property Name=\"Colour\">Blue</Property></ExtendedProperties>')", new SqlParameter("@ID", itemID));
            // Cached after the ItemExt row is written, so loading the full item can find it.
            EngineDatabase.Cache<ItemExtModel>("ItemExtFactory");

            var item = EngineDatabase.Factory<IItemFactory>("ItemFactory").GetFullByID(itemID);

            Assert.Equal("Blue", item.ExtendedPropertyCollection["Colour"]);
        }

        /// <summary>
        /// Daily department sales on the first two days of the current month are summed by the
        /// stats for this month.
        /// </summary>
        [Fact]
        public void TheMonthsDepartmentSalesCountEveryDayOfTheMonth()
        {
            int departmentID = Convert.ToInt32(db.Scalar("INSERT INTO Department (Code, Name) VALUES ('HW', 'Hardware'); SELECT SCOPE_IDENTITY()"));
            // The first day of the current month. The two rows fall on the 1st and the 2nd.
            var monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Daily sales as Transaction_PostExecute writes them (DailySalesType.Department is 3).
            db.Scalar("INSERT INTO DailySales (Date, Type, TypeID, Total, StoreID) VALUES (@First, 3, @ID, 10, 1), (@Second, 3, @ID, 5, 1)",
                new SqlParameter("@First", monthStart), new SqlParameter("@Second", monthStart.AddDays(1)), new SqlParameter("@ID", departmentID));

            // Grouped by department for this month, as of now.
            var stats = EngineDatabase.Factory<IStatsFactory>("StatsFactory").GetStatsByFilter(StatsGroupBy.Department, StatsPeriod.ThisMonth, DateTime.Now);

            // 10 + 5 = 15, found by the department's new ID. When the test runs on the 1st, the
            // 2nd is still ahead, so counting it requires ThisMonth to cover the whole month and
            // not only the days up to today.
            Assert.Equal(15m, stats.Single(s => s.ID == departmentID).Value);
        }

        [Fact]
        public void AskingTheCashierBeforeTheReceiptIsAnOptionApartFromPrintingItAutomatically()
        {
            // Printer 1 of the register is set to print receipts only.
            var register = new RegisterModel { Printer1Options = (int)PrinterOptions.PrintReceipt };
            // The options model works on the register's Printer1Options, for printer 1.
            var options = new RegisterPrinterOptionsModel(register, 1);

            Assert.False(options.SalesReceipt_PrintOnlyAfterAskCashier);
            options.SalesReceipt_PrintOnlyAfterAskCashier = true;
            // After the setter runs, the register's own Printer1Options equals PrintAfterAsking,
            // so the model writes the option through to the register it was given.
            Assert.Equal((int)PrinterOptions.PrintAfterAsking, register.Printer1Options);
        }

        /// <summary>
        /// Inserts an item with raw SQL, using the code as both lookup code and description and a
        /// TaxID of 0, and returns its new ID. Convert is needed because SCOPE_IDENTITY comes back
        /// as a decimal.
        /// </summary>
        private int NewItem(string lookupCode, decimal price, double quantity)
        {
            return Convert.ToInt32(db.Scalar("INSERT INTO Item (ItemLookupCode, Description, Price, Quantity, TaxID) VALUES (@Code, @Code, @Price, @Quantity, 0); SELECT SCOPE_IDENTITY()",
                new SqlParameter("@Code", lookupCode), new SqlParameter("@Price", price), new SqlParameter("@Quantity", quantity)));
        }

        /// <summary>
        /// Batch_CreateNewBatch: an open batch of register 1.
        /// </summary>
        private IBatch OpenBatch(int registerID = 1)
        {
            // An active batch with its opening time. BatchFactory.Save gives it the BatchNumber
            // that the callers use.
            var batch = new BatchModel { RegisterID = registerID, StoreID = 1, Status = BatchStatus.Active, OpeningTime = DateTime.Now, LastUpdated = DateTime.Now };
            Assert.True(EngineDatabase.Factory<IBatchFactory>("BatchFactory").Save(batch));
            return batch;
        }
    }
}
