using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter;
using SelneRia.POS.Models.Transaction;
using SelneRia.POS.Receipt;
using Xunit;

namespace Receipts.Tests
{
    /// <summary>
    /// The receipt print service (015) on register 1, with the register's shipped templates: a
    /// sale posted through the engine's factories, its receipt built and printed on the OPOS
    /// printer and kept in the journal, then reprinted from the journal; the X and Z reports of
    /// the batch. Under Mono the service's own print calls name the WPF printer beside the OPOS
    /// one and do not load; the receipt goes to the OPOS printer as they send it there.
    /// </summary>
    [Collection("Register")]
    public class ReceiptPrintServiceTests
    {
        private readonly Register register;

        public ReceiptPrintServiceTests(Register register)
        {
            this.register = register;
            register.Attach();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        [Fact]
        public void APostedSaleIsPrintedFromTheRegistersTemplateAndReprintedFromTheJournal()
        {
            register.Transaction.Object.Transaction_TransactionType = TransactionType.Sales;
            var batch = OpenBatch();
            var sale = PostSale(batch, "Green tea", 3.5m, 2);
            var journal = new JournalModel { TransactionNumber = sale.TransactionNumber, ReferenceID = sale.TransactionNumber, TransactionType = TransactionType.Sales, BatchNumber = batch.BatchNumber, CashierID = 1, StoreID = 1, Time = sale.Time, Total = sale.Total, PrinterNumber = "1", Register = 1 };

            // The receipt of the posted sale from the register's sale template, printed.
            register.Printer.InitReprintWithTemplate(journal, 1, false, null);
            string receipt = register.Printer.GetXmlReceipt();
            string printed = Paper.Printed(() => PrintReceipt.PrintToOPOSPrinter(register.Configuration.Register.Printer1Name, receipt));
            Assert.Matches(@"Corner Shop\s+Springfield IL 62701\s+Receipt \d+ [^\n]*\s+Cashier: Ada\s+Item +Amount\s+Green tea +\$7\.00\s+Tax +\$0\.00\s+Total +\$7\.00\s+Cash +\$7\.00", printed);

            // Kept in the journal (packed), then reprinted from it as it was.
            journal.ReceiptText = receipt;
            Assert.True(Register.Factory<IJournalFactory>("JournalFactory").Save(journal));
            Assert.DoesNotContain("Green tea", (string)register.Run(register.Database, "SELECT ReceiptText FROM Journal WHERE ID = " + journal.ID));
            var kept = Register.Factory<IJournalFactory>("JournalFactory").GetByTransactionAndPrinterName(sale.TransactionNumber, 1);
            string reprinted = Paper.Printed(() => PrintReceipt.PrintToOPOSPrinter(register.Configuration.Register.Printer1Name, ((ReceiptPrintService)register.Printer).ValidateAndCorrectDateFormat(kept.ReceiptText)));
            Assert.Equal(printed, reprinted);
        }

        /// <summary>
        /// An order reprinted from its journal: its tax is worked out again from the order's
        /// lines, here one whose item tax is computed on the price less the cost.
        /// </summary>
        [Fact]
        public void AReprintedOrderTaxesAPriceMinusCostItemOnItsPriceLessCost()
        {
            var itemTax = new ItemTaxModel { ID = 1, ComputeTaxOnPriceMinusCost = true, TaxID01 = 1, ShowOnReceipt01 = true, SalesTaxCollection = new ObservableCollection<ISalesTax> { new SalesTaxModel { ID = 1, Description = "State", Percentage = 10 } } };
            var line = new OrderEntryModel { OrderID = 5, Taxable = 1, Price = 10m, FullPrice = 10m, Cost = 6m, QuantityOnOrder = 2, Item = new ItemModel { Description = "Kettle", Price = 10m, ItemTax = itemTax } };
            register.Transaction.Setup(t => t.OrderHistory_GetByID(9)).Returns(new OrderHistoryModel { ID = 9, OrderID = 5 });
            register.Transaction.Setup(t => t.OrderEntry_GetCollectionByOrderID(5, false)).Returns(new ObservableCollection<IOrderEntry> { line });
            var journal = new JournalModel { TransactionType = TransactionType.OrderIn, OrderHistoryID = 9, CashierID = 1, StoreID = 1, Register = 1, Time = DateTime.Now };

            register.Printer.InitReprintWithTemplate(journal, 1, false, "<XML><DOCUMENT><FOR Each=\"Transaction.SalesTaxes\"><TEXT>Transaction.SalesTaxes.Total</TEXT></FOR></DOCUMENT></XML>");

            // 10 % of 10.00 less 6.00, on 2 ordered.
            Assert.Contains("<TEXT>$0.80</TEXT>", register.Printer.GetXmlReceipt());
        }

        [Fact]
        public void TheXReportOfABatchGivesItsTotalsDepartmentsAndTenders()
        {
            var batch = OpenBatch();
            PostSale(batch, "Mug", 6m, 1);

            // As the engine's Batch_PrintXReport has it printed.
            register.Transaction.Object.Transaction_TransactionType = TransactionType.XReport;
            register.Printer.Init(batch, 1, false);
            string report = register.Printer.GetXmlReceipt();
            string printed = Paper.Printed(() => PrintReceipt.PrintToOPOSPrinter(register.Configuration.Register.Printer1Name, report));

            Assert.Matches(@"Corner Shop\s+X Report\s+Register 1\s+Batch " + batch.BatchNumber + @"\s+Batch total +Amount\s+Opening +\$20\.00\s+Sales +\$6\.00\s+Tax +\$0\.00\s+Total in +\$26\.00\s+Closing +\$0\.00\s+Over/short +\(\$26\.00\)\s+Customers +1\s+" +
                @"Department +Sales\s+Kitchen +\$6\.00\s+Payment +Counted\s+Cash +\$0\.00", printed);
        }

        /// <summary>
        /// Closing the batch: the counted amounts are entered and the Z report is printed from the
        /// closed batch, as the engine does on Batch_Close.
        /// </summary>
        [Fact]
        public void TheZReportOfAClosedBatchGivesTheCountedAmounts()
        {
            var batch = OpenBatch();
            PostSale(batch, "Mug", 6m, 1);
            Register.Factory<ITenderTotalsFactory>("TenderTotalsFactory").UpdateOpenOrClose(batch.BatchNumber, 1, 26m, false);
            batch.ClosingTotal = 26m;
            batch.Status = BatchStatus.Close;
            Assert.True(Register.Factory<IBatchFactory>("BatchFactory").Save(batch));

            register.Transaction.Object.Transaction_TransactionType = TransactionType.ZReport;
            register.Printer.Init(batch, 1, false);
            string report = register.Printer.GetXmlReceipt();
            string printed = Paper.Printed(() => PrintReceipt.PrintToOPOSPrinter(register.Configuration.Register.Printer1Name, report));

            Assert.Matches(@"Z Report[\s\S]*Closing +\$26\.00\s+Over/short +\$0\.00[\s\S]*Cash +\$26\.00", printed);
        }

        private IBatch OpenBatch()
        {
            var batch = new BatchModel { RegisterID = register.Configuration.Register.ID, StoreID = 1, Status = BatchStatus.Active, OpeningTime = DateTime.Now, LastUpdated = DateTime.Now, OpeningTotal = 20m };
            Assert.True(Register.Factory<IBatchFactory>("BatchFactory").Save(batch));
            return batch;
        }

        /// <summary>
        /// A cash sale as the engine posts it (Transaction_PostExecute): the header, its line, the
        /// tender, and the batch's totals.
        /// </summary>
        private IPurchaseHistory PostSale(IBatch batch, string description, decimal price, double quantity)
        {
            int itemID = Convert.ToInt32(register.Run(register.Database, $"INSERT INTO Item (ItemLookupCode, Description, Price, Quantity, DepartmentID) VALUES ('{description}', '{description}', {price}, 10, 1); SELECT SCOPE_IDENTITY()"));
            decimal total = price * (decimal)quantity;
            var sale = new PurchaseHistoryModel { StoreID = 1, BatchNumber = batch.BatchNumber, Time = DateTime.Now, CashierID = 1, Total = total };
            Assert.True(Register.Factory<IPurchaseHistoryFactory>("PurchaseHistoryFactory").Save(sale));
            Assert.True(Register.Factory<IPurchaseHistoryEntryFactory>("PurchaseHistoryEntryFactory").InsertBulk(new[] { new PurchaseHistoryEntryModel { TransactionNumber = sale.TransactionNumber, StoreID = 1, ItemID = itemID, Description = description, Price = price, FullPrice = price, Quantity = quantity, TransactionTime = sale.Time } }).Result.Item1);
            var totals = Register.Factory<ITenderTotalsFactory>("TenderTotalsFactory");
            var cash = totals.GetByBatchNumberAndTenderId(batch.BatchNumber, 1) ?? new TenderTotalsModel { BatchNumber = batch.BatchNumber, StoreID = 1, TenderID = 1 };
            cash.Shift += total;
            cash.ShiftForeign += total;
            cash.Count += 1;
            Assert.True(totals.Save(cash));
            Assert.True(Register.Factory<ITenderEntryFactory>("TenderEntryFactory").Save(new[] { (ITenderEntry)new TenderEntryModel { TransactionNumber = sale.TransactionNumber, BatchNumber = batch.BatchNumber, StoreID = 1, TenderID = 1, Description = "Cash", Amount = total } }));
            batch.Sales += total;
            batch.SalesPlusTax += total;
            batch.CustomerCount += 1;
            Assert.True(Register.Factory<IBatchFactory>("BatchFactory").Save(batch));
            return sale;
        }
    }

    public static class Paper
    {
        public static string Printed(Action print)
        {
            string paper = Path.Combine(Path.GetTempPath(), "Microsoft.PointOfService", "PosPrinter.txt");
            long before = File.Exists(paper) ? new FileInfo(paper).Length : 0;
            print();
            return File.Exists(paper) ? File.ReadAllText(paper).Substring((int)before) : "";
        }
    }
}
