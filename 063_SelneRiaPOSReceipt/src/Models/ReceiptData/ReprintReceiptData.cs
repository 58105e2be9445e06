/*
 * Rebuilds a receipt for a past transaction from its stored journal record instead of from the
 * live transaction. It overrides the Add*Parameter hooks that the base OnBuildParameter calls in a
 * fixed order. Each override first uses ReceiptHelper.IsOrderType on the journal's transaction
 * type to choose a source. Order types read order history, order entries, and taxes recomputed per
 * item. Other types read purchase history, tender entries and stored tax entries by transaction
 * number. Store, receipt, session and shipping values come unchanged from the base class.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Receipt.Models.ReceiptData.Parameter;
using SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Reprint;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace SelneRia.POS.Receipt.Models.ReceiptData
{
    internal class ReprintReceiptData : TransactionReceiptData
    {
        #region Properties

        /// <summary>
        /// Every override reads this record, so it must be non-null before the build starts.
        /// </summary>
        private readonly IJournal journal;

        #endregion Properties

        #region Constructors

        public ReprintReceiptData(int transactionNumber, bool isGift)
            : base(isGift)
        {
            // Loads the journal by number. The base constructor has already run, so
            // TransactionType still comes from the live transaction.
            journal = Transaction.Journal_Get(transactionNumber);
        }

        public ReprintReceiptData(IJournal journal, bool isGift)
            : base(isGift)
        {
            this.journal = journal;
        }

        #endregion Constructors

        #region IJournal Properties

        public IJournal Journal => journal;

        #endregion IJournal Properties

        #region helper functions

        /// <summary>
        /// Order-type journals take their lines from the order's entries, and other types from the
        /// purchase history lines. Each line is wrapped in a ReprintEntry with the gift flag and
        /// built before it is added.
        /// </summary>
        protected override void AddEntriesParameter()
        {
            var entries = new List<Framework.Models.ReceiptData.Parameter.IParameter>();

            IPurchaseHistory purchaseHistory = null;

            // entries
            var orderHistory = Transaction.OrderHistory_GetByID(journal.OrderHistoryID);
            // An order-type journal whose order history cannot be found falls through to the
            // purchase-history branch.
            if (ReceiptHelper.IsOrderType(Journal.TransactionType) && orderHistory != null)
            {
                var orderEntryCollection = Transaction.OrderEntry_GetCollectionByOrderID(orderHistory.OrderID, false);
                foreach (var orderEntry in orderEntryCollection)
                {
                    Entry entry = new ReprintEntry(orderEntry, IsGift);
                    entry.Build();
                    entries.Add(entry);
                }
            }
            else
            {
                purchaseHistory = Transaction.PurchaseHistory_GetFullByTransactionNumber(Journal.TransactionNumber);
                if (purchaseHistory != null)
                {
                    foreach (var purchaseEntry in purchaseHistory.PurchaseHistoryEntryCollection)
                    {
                        Entry entry = new ReprintEntry(purchaseEntry, IsGift);
                        entry.Build();
                        entries.Add(entry);
                    }
                }
            }

            // Added even when empty, so the "Entry" parameter always exists.
            AddParameter("Entry", entries);
        }

        protected override void AddTransactionParameter()
        {
            ReceiptTransaction transaction = new ReprintTransaction(Journal);
            transaction.Build();

            AddParameter("Transaction", transaction);
        }

        /// <summary>
        /// Tender lines come from the order history for order types, but only when OrderHistoryID
        /// is positive; other types use the transaction number. If no collection is found, an empty
        /// "Tender" list is added.
        /// </summary>
        protected override void AddTenderParameter()
        {
            ObservableCollection<ITenderEntry> tenderEntries = null;

            if (ReceiptHelper.IsOrderType(Journal.TransactionType))
            {
                if (journal.OrderHistoryID > 0)
                {
                    tenderEntries = Transaction.TenderEntry_GetCollectionByOrderHistoryID(journal.OrderHistoryID);
                }
            }
            else
            {
                tenderEntries = Transaction.TenderEntry_GetCollectionByTransactionNumber(Journal.TransactionNumber);
            }

            var tenders = new List<Tender>();
            if (tenderEntries != null)
            {
                foreach (var tenderEntry in tenderEntries)
                {
                    var tender = new Tender(tenderEntry);
                    tender.Build();
                    double exchangeRate = 0;
                    // The descriptor is attached only to tenders with a positive AmountOut, and
                    // only when the tender definition is found.
                    if (tender.AmountOut > 0)
                    {
                        var tenderItem = Transaction.Tender_GetByID(tenderEntry.TenderID);
                        if (tenderItem != null)
                        {
                            if (tenderItem.Currency != null)
                            {
                                if (tenderItem.Currency.ExchangeRate.HasValue)
                                {
                                    // The rate stays 0 when the tender has no currency or the
                                    // currency has no rate. It is then stored as a string
                                    // formatted with the current culture.
                                    exchangeRate = tenderItem.Currency.ExchangeRate.Value;
                                }
                            }
                            tender.Descriptor = new TenderDescriptor
                            {
                                RequireSig = tenderItem.SignatureRequired,
                                TenderType = tenderItem.AdditionalDetailType,
                                Description = tenderItem.Description,
                                ExchangeRate = exchangeRate.ToString()
                            };
                        }
                    }
                    // When POS_ReturnLocalCurrency is false, each tender's change is shown in the
                    // tender's own culture.
                    if (Configuration.ConfigurationOptions.POS_ReturnLocalCurrency == false)
                    {
                        var tenderItem = Transaction.Tender_GetByID(tenderEntry.TenderID);
                        if (tenderItem != null)
                        {
                            if (tenderEntry.TenderID == tenderItem.ID)
                            {
                                tender.ChangeCulture = tenderItem.TenderCulture;
                            }
                        }
                    } 
                    tenders.Add(tender);
                }
            }

            AddParameter("Tender", tenders);
        }

        /// <summary>
        /// Order types take the customer from the full order, and others from the purchase history.
        /// The Customer parameter is still built and added when no customer is found, with null as
        /// its source.
        /// </summary>
        protected override void AddCustomerParameter()
        {
            ICustomer customer = null;
            var orderHistory = Transaction.OrderHistory_GetByID(journal.OrderHistoryID);
            if (ReceiptHelper.IsOrderType(Journal.TransactionType) && orderHistory != null)
            {
                var order = Transaction.Order_GetFullByID(orderHistory.OrderID);
                if (order != null && order.Customer != null)
                {
                    customer = order.Customer;
                }
            }
            else
            {
                var purchaseHistory = Transaction.PurchaseHistory_GetFullByTransactionNumber(Journal.TransactionNumber);
                if (purchaseHistory != null && purchaseHistory.Customer != null)
                {
                    customer = purchaseHistory.Customer;
                }
            }

            var customerParamerter = new Customer(customer);
            customerParamerter.Build();

            AddParameter("Customer", customerParamerter);
        }

        protected override void AddCashierParameter()
        {
            Cashier cashier = null;
            // A CashierID of zero or less uses the parameterless Cashier, so its fields keep their
            // defaults.
            if (journal.CashierID > 0)
            {
                cashier = new Cashier(Transaction.Cashier_GetByID(journal.CashierID));
            }
            else
            {
                cashier = new Cashier();
            }
            cashier.Build();

            AddParameter("Cashier", cashier);
        }


        protected override void AddRegisterParameter()
        {
            // Uses the register stored on the journal and adds it without a Build call, like the
            // base version.
            Register register = new Register(Journal.Register);

            AddParameter("Register", register);
        }

        protected override void AddSalesTaxParameter()
        {
            var collection = new List<SalesTaxes>();

            // Non-order journals sum their stored tax entries per TaxID. For example, entries
            // (TaxID 3, 1.20), (3, 0.80) and (5, 0.50) give totals 3 → 2.00 and 5 → 0.50.
            if (!ReceiptHelper.IsOrderType(Journal.TransactionType))
            {
                // Tax totals
                var taxCollection = Transaction.TaxEntry_GetCollectionByTransactionNumber(Journal.TransactionNumber);

                if (taxCollection != null)
                {
                    var totals = taxCollection.GroupBy(l => l.TaxID).Select(cl => new
                    {
                        TaxID = cl.First().TaxID,
                        Total = cl.Sum(c => c.Tax)
                    }).ToList();

                    foreach (var taxTotal in totals)
                    {
                        var salesTax = Transaction.SalesTax_GetByID(taxTotal.TaxID);

                        // A total whose sales tax definition is not found is dropped. ID is not
                        // assigned in this branch.
                        if (salesTax != null)
                        {
                            collection.Add(new SalesTaxes
                            {
                                Description = salesTax.Description,
                                Total = taxTotal.Total,
                                IsTransactionMember = true,
                                ShowOnReceipt = true
                            });
                        }
                    }
                }
            }
            else
            {
                // Order journals have no stored tax entries to read here. Tax is instead
                // recomputed from each taxable order entry's item tax settings and merged by sales
                // tax ID.
                var orderHistory = Transaction.OrderHistory_GetByID(journal.OrderHistoryID);
                if (orderHistory != null)
                {
                    var orderEntries = Transaction.OrderEntry_GetCollectionByOrderID(orderHistory.OrderID, false);
                    if (orderEntries != null && orderEntries.Any())
                    {
                        foreach (var orderEntry in orderEntries)
                        {
                            // Only entries flagged Taxable == 1 with a complete item tax chain
                            // contribute.
                            if (orderEntry.Taxable == 1 &&
                                orderEntry.Item != null &&
                                orderEntry.Item.ItemTax != null &&
                                orderEntry.Item.ItemTax.SalesTaxCollection != null)
                            {
                                // This quantity is used when QuantityOnOrder is not positive. It
                                // is the quantity of the first purchase line for the same item in
                                // the order history's transaction, or 0 when there is none.
                                var previousQuantity = 0d;
                                if (orderHistory != null)
                                {
                                    var purchaseHistoryEntry = Transaction.PurchaseHistoryEntry_GetCollectionByTransactionNumber(orderHistory.TransactionNumber).FirstOrDefault(a => a.ItemID == orderEntry.ItemID);
                                    if (purchaseHistoryEntry != null)
                                    {
                                        previousQuantity = purchaseHistoryEntry.Quantity;
                                    }
                                }

                                foreach (var saleTax in orderEntry.Item.ItemTax.SalesTaxCollection)
                                {
                                    var showOnReceiptFlag = ReceiptHelper.CheckTaxShowOnReceipt(orderEntry.Item.ItemTax, saleTax);
                                    var taxablePrice = orderEntry.Price;
                                    if (orderEntry.Item.ItemTax.ComputeTaxOnPriceMinusCost)
                                    {
                                        taxablePrice = orderEntry.Price - orderEntry.Cost;
                                    }
                                    // For example, Price 10.00 at 8 percent with QuantityOnOrder 3
                                    // gives 10.00 × 0.08 × 3 = 2.40. With
                                    // ComputeTaxOnPriceMinusCost and Cost 6.00, it gives 4.00 ×
                                    // 0.08 × 3 = 0.96.
                                    var totalSalesTax = taxablePrice * (decimal)(saleTax.Percentage / 100) *
                                                        ((decimal)orderEntry.QuantityOnOrder > 0
                                                            ? (decimal)orderEntry.QuantityOnOrder
                                                            : (decimal)previousQuantity);

                                    // Taxes with the same ID across entries accumulate into one
                                    // line. The ShowOnReceipt flag of the first entry that adds
                                    // that ID is kept.
                                    var existingSalesTax = collection.FirstOrDefault(a => a.ID == saleTax.ID);
                                    if (existingSalesTax != null)
                                    {
                                        existingSalesTax.Total += totalSalesTax;
                                    }
                                    else
                                    {
                                        collection.Add(new SalesTaxes
                                        {
                                            ID = saleTax.ID,
                                            Description = saleTax.Description,
                                            Total = totalSalesTax,
                                            IsTransactionMember = true,
                                            ShowOnReceipt = showOnReceiptFlag
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }

            AddParameter("Transaction.SalesTaxes", collection);
            // Reads InternalVariables under "transaction.salestaxes" only after
            // Transaction.SalesTaxes has been added, in the same order as the base class.
            AddParameter("SalesTaxes", InternalVariables["transaction.salestaxes"]);
        }

        #endregion
    }
}
