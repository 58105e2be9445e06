/*
 * Rebuilds the print parameters of an earlier transaction from its stored journal, so that receipt
 * can be printed again, optionally as a gift receipt. Each overridden Add...Parameter method reads
 * one part of the stored data through Transaction lookups and wraps it in a parameter object. It
 * calls Build where that object has one and registers the result under a name with AddParameter.
 * Order-type journals read order history, order entries and order tenders, while other journals
 * read purchase history, tender entries and tax entries by transaction number. Two fields carry
 * state between the methods: the discount summed over entries feeds the transaction parameter, and
 * the account flag set while reading tenders decides whether customer balances are read back from
 * the stored receipt text.
 */
using System;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Reprint;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;
using System.Net;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData
{
    public class ReprintReceiptData : TransactionReceiptData
    {
        /// <summary>
        /// Stored journal record that every parameter method reads; it is set once, by a
        /// constructor.
        /// </summary>
        private readonly IJournal journal;
        /// <summary>
        /// Sum of the built entry discounts, filled by AddEntriesParameter and copied onto the
        /// transaction parameter in AddTransactionParameter, so it only holds the total when
        /// entries are added before the transaction.
        /// </summary>
        private decimal transactionDiscount;
        /// <summary>
        /// Set while reading tenders (a store account tender with a nonzero amount) or in
        /// AddCustomerParameter for account tender transactions; when true, the customer balances
        /// are taken from the receipt text.
        /// </summary>
        private bool isARTransactionOrARPayment;

        /// <summary>
        /// Looks up the journal by its transaction number; the base receives the gift flag and
        /// true.
        /// </summary>
        public ReprintReceiptData(int transactionNumber, bool isGift)
            : base(isGift, true)
        {
            journal = Transaction.Journal_Get(transactionNumber);
        }
        /// <summary>
        /// Uses a journal the caller already holds, skipping the lookup by transaction number.
        /// </summary>
        public ReprintReceiptData(IJournal journal, bool isGift)
            : base(isGift, true)
        {
            this.journal = journal;
        }

        public IJournal Journal
        {
            get { return journal; }
        }

        protected override void AddEntriesParameter()
        {
            var entriesParameter = new List<IParameter>();

            IOrderHistory orderHistory = null;
            IPurchaseHistory purchaseHistory = null;

            #region Entry

            // Order
            orderHistory = Transaction.OrderHistory_GetByID(journal.OrderHistoryID);
            // The order path needs both an order transaction type and an order history record; if
            // the history lookup returns null, an order journal falls through to the purchase path
            // by transaction number.
            if (ReceiptHelper.IsOrderType(Journal.TransactionType) && orderHistory != null)
            {
                var orderEntryCollection = Transaction.OrderEntry_GetCollectionByOrderID(orderHistory.OrderID, false);
                foreach (var orderEntry in orderEntryCollection)
                {
                    // Each entry is built before its Discount is read, so the running total uses
                    // the built value.
                    Entry entry = new ReprintEntry(orderEntry, IsGift);
                    entry.Build();
                    transactionDiscount += entry.Discount;
                    entriesParameter.Add(entry);
                }
            }
            else // Purchase
            {
                // When no purchase history is found, no entries are added and no discount is
                // summed.
                purchaseHistory = Transaction.PurchaseHistory_GetFullByTransactionNumber(Journal.TransactionNumber);
                if (purchaseHistory != null)
                {
                    foreach (var purchaseHistoryEntry in purchaseHistory.PurchaseHistoryEntryCollection)
                    {
                        Entry entry = new ReprintEntry(purchaseHistoryEntry, IsGift);
                        entry.Build();
                        transactionDiscount += entry.Discount;
                        entriesParameter.Add(entry);
                    }
                }
            }

            // The entry list is registered even when it is empty.
            AddParameter("Entry", entriesParameter);
            #endregion
        }
        protected override void AddTransactionParameter()
        {
            // Built from the journal alone; the summed entry discount is assigned after Build, so
            // that sum is what the parameter carries.
            ReceiptTransaction transactionParameter = new ReprintTransaction(Journal);
            transactionParameter.Build();

            transactionParameter.Discount = transactionDiscount;

            AddParameter("Transaction", transactionParameter);
        }
        protected override void AddTenderParameter()
        {
            ObservableCollection<ITenderEntry> tenderEntries = null;

            if (ReceiptHelper.IsOrderType(Journal.TransactionType))
            {
                // An order history ID of zero or less skips the lookup, leaving tenderEntries null
                // and the tender list empty.
                if (journal.OrderHistoryID > 0)
                    tenderEntries = Transaction.TenderEntry_GetCollectionByOrderHistoryID(journal.OrderHistoryID);
            }
            else
            {
                tenderEntries = Transaction.TenderEntry_GetCollectionByTransactionNumber(Journal.TransactionNumber);
            }

            List<SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Tender> tenders = new List<SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Tender>();
            if (tenderEntries != null)
            {
                foreach (var tenderEntry in tenderEntries)
                {
                    var tenderParameter = new SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Tender(tenderEntry);
                    tenderParameter.Build();

                    // Stays 0 when the tender has no currency or the currency has no exchange
                    // rate, so the descriptor then carries "0".
                    double ExchangeRate = 0;
                    // A descriptor is only attached to tenders with an amount out; the others keep
                    // what Build gave them.
                    if (tenderParameter.AmountOut > 0)
                    {
                        var tenderRef = Transaction.Tender_GetByID(tenderEntry.TenderID);
                        if (tenderRef != null)
                        {
                            if (tenderRef.Currency != null)
                            {
                                if (tenderRef.Currency.ExchangeRate.HasValue)
                                {
                                    ExchangeRate = tenderRef.Currency.ExchangeRate.Value;
                                }
                            }
                            tenderParameter.Descriptor = new SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.TenderDescriptor
                            {
                                RequireSig = tenderRef.SignatureRequired,
                                TenderType = tenderRef.AdditionalDetailType,
                                Description = tenderRef.Description,
                                ExchangeRate = ExchangeRate.ToString()
                            };
                        }
                    }

                    // When change is not returned in local currency, the change is tagged with the
                    // culture of the tender itself.
                    if (!Configuration.ConfigurationOptions.POS_ReturnLocalCurrency)
                    {
                        var tenderReference = Transaction.Tender_GetByID(tenderEntry.TenderID);
                        if (tenderReference != null)
                        {
                            if (tenderEntry.TenderID == tenderReference.ID)
                                tenderParameter.ChangeCulture = tenderReference.TenderCulture;
                        }
                    }

                    if (tenderEntry.Tender != null)
                    {
                        // A store account tender with a nonzero amount marks the journal as an
                        // account transaction; AddCustomerParameter reads this flag, so it only
                        // has effect when tenders are processed before the customer.
                        if (tenderEntry.Tender.AdditionalDetailType == AdditionalDetailType.STORE_ACCT_TENDER
                            && tenderEntry.Amount != 0)
                        {
                            isARTransactionOrARPayment = true;
                        }
                    }

                    tenders.Add(tenderParameter);
                }
            }

            AddParameter("Tender", tenders);
        }
        protected override void AddCustomerParameter()
        {
            ICustomer customer = null;
            IShippingAddress address = null;
            IOrderHistory orderHistory = null;

            orderHistory = Transaction.OrderHistory_GetByID(journal.OrderHistoryID);
            // Ship-to precedence for orders: the order's own ShipToID, then the customer's primary
            // ship-to, then an address created from the customer record; with no order or no
            // customer, both stay null.
            if (ReceiptHelper.IsOrderType(Journal.TransactionType) && orderHistory != null)
            {
                var order = Transaction.Order_GetFullByID(orderHistory.OrderID);
                if (order != null && order.Customer != null)
                {
                    customer = order.Customer;

                    if (order.ShipToID != 0)
                    {
                        address = Transaction.ShippingAddress_GetByID(order.ShipToID);
                    }
                    else if (customer != null && customer.PrimaryShipToID != 0)
                    {
                        address = Transaction.ShippingAddress_GetByID(customer.PrimaryShipToID);
                    }
                    else if (customer != null)
                    {
                        address = Transaction.ShippingAddress_CreateFull(customer);
                    }
                }
            }
            else
            {
                // For purchases the stored shipping address wins, then the customer's primary
                // ship-to, else an address is created from the customer.
                var purchase = Transaction.PurchaseHistory_GetFullByTransactionNumber(Journal.TransactionNumber);
                if (purchase != null && purchase.Customer != null)
                {
                    customer = purchase.Customer;
                }

                if (purchase != null && purchase.ShippingAddress != null)
                {
                    address = purchase.ShippingAddress;
                }
                else if (customer != null && customer.PrimaryShipToID != 0)
                {
                    address = Transaction.ShippingAddress_GetByID(customer.PrimaryShipToID);
                }
                else if (purchase.ShippingAddress == null)
                {
                    address = Transaction.ShippingAddress_CreateFull(customer);
                }
            }


            // Account tender transactions count as account transactions even when no store account
            // tender was seen among the tenders.
            if (Journal.TransactionType == TransactionType.AR_TENDERTRANSACTION_TYPE)
            {
                isARTransactionOrARPayment = true;
            }

            // Both balances are overwritten with values read from the journal's stored receipt
            // text instead of being kept from the customer record.
            if (isARTransactionOrARPayment)
            {
                customer.AccountBalance = ExtractBalanceValue("New Balance");
                customer.PreviousBalance = ExtractBalanceValue("Previous Balance");
            }

            var customerParameter = new SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Customer(customer, address);
            customerParameter.Build();

            AddParameter("Customer", customerParameter);
        }

        /// <summary>
        /// Scans the journal's receipt text for a row labelled fieldName and returns its amount, or
        /// 0 when no matching row holds a parsable amount.
        /// </summary>
        private decimal ExtractBalanceValue(string fieldName)
        {
            var balance = 0m;

            // Parse throws when the receipt text is not well-formed XML.
            var doc = XDocument.Parse(Journal.ReceiptText);
            var cultures = new[]
            {
                System.Globalization.CultureInfo.CurrentCulture
            };

            foreach (var element in doc.Descendants("ROW"))
            {
                // Each ROW is HTML-decoded and split on '|', and only rows with exactly a label
                // and a value are considered; for example "New Balance|$25.00" under an en-US
                // current culture gives 25.00 for "New Balance".
                var ss = WebUtility.HtmlDecode(element.Value).Split('|');
                if (ss.Length == 2 && ss[0] == fieldName)
                {
                    var amountText = ss[1];
                    var amount = default(decimal);

                    // Only the current culture is tried; a value that fails to parse skips that
                    // row and the search goes on with later rows.
                    if (cultures.Any(c => decimal.TryParse(amountText, NumberStyles.Currency, c, out amount)))
                    {
                        return amount;
                    }
                }
            }

            return balance;
        }

        protected override void AddCashierParameter()
        {
            SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Cashier cashierParameter = null;
            // A cashier ID of zero or less gives a cashier parameter built without a cashier
            // record.
            if (journal.CashierID > 0)
            {
                cashierParameter = new SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Cashier(Transaction.Cashier_GetByID(journal.CashierID));
            }
            else
            {
                cashierParameter = new SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Cashier();
            }
            cashierParameter.Build();

            AddParameter("Cashier", cashierParameter);
        }
        protected override void AddRegisterParameter()
        {
            // Registered straight from the journal's register, with no Build step here.
            var registerParameter = new Register(Journal.Register);

            AddParameter("Register", registerParameter);
        }
        protected override void AddSalesTaxParameter()
        {
            // Transaction Sales Taxes (Total)
            var salesTaxesCollection = new List<SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.SalesTaxes>();
            // Non-order journals use the tax entries stored for the transaction, grouped by TaxID
            // and summed, so three entries of 0.50 for one tax give a single line of 1.50; taxes
            // whose record is not found are dropped.
            if (!ReceiptHelper.IsOrderType(Journal.TransactionType))
            {
                var taxEntryCollection = Transaction.TaxEntry_GetCollectionByTransactionNumber(Journal.TransactionNumber);
                if (taxEntryCollection != null)
                {                    
                    foreach (var item in taxEntryCollection.GroupBy(l => l.TaxID).Select(cl => new { TaxID = cl.First().TaxID, Total = cl.Sum(c => c.Tax) }).ToList())
                    {
                        var saleTax = Transaction.SalesTax_GetByID(item.TaxID);
                        if (saleTax != null)
                        {
                            salesTaxesCollection.Add(new SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.SalesTaxes()
                            {
                                Description = saleTax.Description,
                                Total = item.Total,
                                IsTransactionMember = true,
                                ShowOnReceipt = true
                            });
                        }
                    }
                }
            }
            else // Order 
            {
                // Orders recompute tax from the order entries instead of reading stored tax
                // entries.
                var orderHistory = Transaction.OrderHistory_GetByID(journal.OrderHistoryID);
                if (orderHistory != null)
                {
                    var orderEntryCollection = Transaction.OrderEntry_GetCollectionByOrderID(orderHistory.OrderID, false);
                    if (orderEntryCollection != null && orderEntryCollection.Any())
                    {
                        foreach (var orderEntry in orderEntryCollection)
                        {
                            // Only taxable entries (Taxable == 1) whose item carries a sales tax
                            // collection add tax.
                            if (orderEntry.Taxable == 1 && orderEntry.Item != null && orderEntry.Item.ItemTax != null && orderEntry.Item.ItemTax.SalesTaxCollection != null)
                            {
                                double quantity = 0;
                                if (orderHistory != null)
                                {
                                    // The fallback quantity comes from the first purchase history
                                    // entry for the same item in the order's transaction; it stays
                                    // 0 when none matches.
                                    var purchaseHistoryEntry = Transaction.PurchaseHistoryEntry_GetCollectionByTransactionNumber(orderHistory.TransactionNumber).FirstOrDefault(a => a.ItemID == orderEntry.ItemID);
                                    if (purchaseHistoryEntry != null)
                                    {
                                        quantity = purchaseHistoryEntry.Quantity;
                                    }
                                }

                                // Get Tax
                                foreach (var saleTax in orderEntry.Item.ItemTax.SalesTaxCollection)
                                {
                                    var showOnReceipt = SelneRia.POS.Device.NewReceiptPrinter.Helpers.ReceiptHelper.CheckTaxShowOnReceipt(orderEntry.Item.ItemTax, saleTax);
                                    var price = orderEntry.Price;
                                    // With ComputeTaxOnPriceMinusCost, tax is charged on the
                                    // margin: price 10 and cost 6 are taxed on 4.
                                    if (orderEntry.Item.ItemTax.ComputeTaxOnPriceMinusCost)
                                    {
                                        price = orderEntry.Price - orderEntry.Cost;
                                    }

                                    // Tax is price × percentage/100 × quantity, using
                                    // QuantityOnOrder when above zero and otherwise the fallback
                                    // quantity; price 10, 8 percent and 3 on order give 2.40.
                                    var itemTax = price * (decimal)(saleTax.Percentage / 100) * ((decimal)orderEntry.QuantityOnOrder > 0 ? (decimal)orderEntry.QuantityOnOrder : (decimal)quantity);

                                    // Taxes are merged by sales tax ID across entries, so the same
                                    // tax on two items yields one line, and ShowOnReceipt keeps
                                    // the value from the first entry that added it.
                                    var existTax = salesTaxesCollection.FirstOrDefault(a => a.ID == saleTax.ID);
                                    if (existTax != null)
                                    {
                                        existTax.Total += itemTax;
                                    }
                                    else
                                    {
                                        salesTaxesCollection.Add(new SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.SalesTaxes()
                                        {
                                            ID = saleTax.ID,
                                            Description = saleTax.Description,
                                            Total = itemTax,
                                            IsTransactionMember = true,
                                            ShowOnReceipt = showOnReceipt
                                        });
                                    }


                                }
                            }
                        }
                    }
                }
            }


            // The collection is registered under a dotted name, and then a value is read back from
            // InternalVariables under the lower-case key transaction.salestaxes and registered as
            // SalesTaxes.
            AddParameter("Transaction.SalesTaxes", salesTaxesCollection);
            AddParameter("SalesTaxes", InternalVariables["transaction.salestaxes"]);
        }
    }
}
