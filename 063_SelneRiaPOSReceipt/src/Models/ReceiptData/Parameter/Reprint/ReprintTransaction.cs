/*
 * Fills the header and totals of a reprinted receipt from one journal record. It first resolves
 * captions from the journal's TransactionType, then loads the purchase history by the transaction
 * number of the journal's order history when that is positive, otherwise by the journal's
 * ReferenceID. Deposit and pickup journals tied to an order history take totals, deposits and the
 * new order balance from that order and its entries; every other journal takes them from the
 * purchase history. The collected locals are then assigned to the receipt fields in one block,
 * with an accounts-receivable customer replacing the transaction number.
 */
using System;
using System.Linq;

using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Receipt.Helpers;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extension;
using System.Collections.ObjectModel;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Reprint
{
    class ReprintTransaction : ReceiptTransaction
    {
        /// <summary>
        /// Store Journal source for print reprint receipt
        /// </summary>
        readonly IJournal journal;

        /// <summary>
        /// Create new instance of ReprintTransaction for reprint journal
        /// </summary>
        /// <param name="journal">Input journal for print reprint</param>
        public ReprintTransaction(IJournal journal)
        {
            this.journal = journal;
        }

        /// <summary>
        /// Gets journal source assigned in constructor
        /// </summary>
        public IJournal Journal
        {
            get { return this.journal; }
        }

        /// <summary>
        /// Handle When getting parameter value
        /// </summary>
        protected override void OnGetParameterValue()
        {
            //Transaction type id that load from journal param

            #region Caption and translator
            String sTransactionNameNoNone = "transaction" + Enum.GetName(typeof(TransactionType), this.Journal.TransactionType);
            // Enum.GetName yields null for an undefined TransactionType, which leaves the key as
            // just "transaction"; this key is passed with the type to the caption helper.
            string transactionName = ReceiptHelper
                    .GetTransactionNumberCaptionByTransactionType(
                        this.journal.TransactionType,
                        sTransactionNameNoNone);

            #endregion

            #region Transaction Number Caption

            // Both captions default to TRANSACTION and are replaced only on the order path.
            string sTransactionNumber = TRANSACTION;
            string NumberTranslator = TRANSACTION;

            // ReferenceID serves as the receipt's transaction number, its barcode and the fallback
            // key for the purchase history lookup.
            var transactionNumberID = this.journal.ReferenceID;

            //Get transaction from purchase history
            var orderHistoryId = this.journal.OrderHistoryID;

            var orderHistory = this.Transaction.OrderHistory_GetByID(orderHistoryId);

            IPurchaseHistory purchaseHistory = null;
            // A missing order history or a TransactionNumber of 0 or less falls back to
            // ReferenceID; either lookup can still return null.
            if(orderHistory != null && orderHistory.TransactionNumber > 0)
            {
                purchaseHistory = this.Transaction.PurchaseHistory_GetFullByTransactionNumber(orderHistory.TransactionNumber);
            }
            else
            {
                purchaseHistory = this.Transaction.PurchaseHistory_GetFullByTransactionNumber(transactionNumberID);
            }

            #endregion

            #region Payment and TabPay Logic

            decimal PaymentTotal = 0.0M;
            decimal Deposit = 0.0M;
            decimal DepositTotal = 0.0M;
            decimal dOrderBalanceNew = 0.0M;
            decimal Tax = 0.0M;

            decimal SubTotal = 0.0M;
            decimal Discount = 0.0M; 
            decimal DebitSurcharge = 0.0M;
            decimal CashBackSurcharge = 0.0M;

            decimal TotalDue = 0.0M;
            string strReferenceNumber = "";
            decimal Subtotal2 = 0.0M;
            decimal TotalP = 0.0M;
            string strComment = "";

            // Only DEPOSIT, PICKUPBALANCE, PICKUP and PICKUPDAMAGEDITEMS journals take the order
            // path, and only with a positive OrderHistoryID; everything else, including these
            // types without one, takes the purchase history path.
            var journalToOrder = (this.journal.TransactionType == TransactionType.DEPOSIT 
                || this.journal.TransactionType == TransactionType.PICKUPBALANCE 
                || this.journal.TransactionType == TransactionType.PICKUP
                || this.journal.TransactionType == TransactionType.PICKUPDAMAGEDITEMS);
            //TBL: OrderHistory

            IOrder order = null;

            if (journalToOrder && this.journal.OrderHistoryID > 0)
            {
                // don't change ---START
                NumberTranslator = ReceiptHelper.
                    GetTransactionNumberCaptionByTransactionType(
                    TransactionType.RECALLORDER,
                    sTransactionNameNoNone);
                // don't change ---END

                var transacionItemOrg = this.Transaction.OrderHistory_GetByID(this.journal.OrderHistoryID);

                // Without an order history record, the order path leaves every total at 0 but
                // keeps the RECALLORDER number caption set just above.
                if (transacionItemOrg != null)
                {
                    if (transacionItemOrg.TransactionNumber != 0)
                    {
                        if (this.journal.TransactionType != TransactionType.BARCODEPICKUP)
                        {
                            // An order history with a nonzero TransactionNumber is captioned as a
                            // sales receipt, with the translated TRANSACTION text as its number
                            // caption.
                            transactionName = SharedConstants.RECEIPT_ACTION_SALESRECEIPT_MESSAGE;
                            NumberTranslator = ReceiptHelper.GetByLanguage(TRANSACTION);
                        }
                    }

                    order = this.Transaction.Order_GetFullByID(transacionItemOrg.OrderID);
                    decimal dAmountTax = 0;
                    decimal dNewTax = 0;
                    decimal dCurrentPayment = 0;
                    if (order != null)
                    {
                        Deposit = order.Deposit;

                        if (order.TenderTotalsCollection != null)
                        {
                            // TotalP sums the order's tendered amounts and stays 0 when the
                            // collection is null.
                            TotalP = order.TenderTotalsCollection.Sum(a => a.AmountTendered);
                        }
                        
                        //Compare order tax and receipt tax
                        Tax = order.Tax;

                        ObservableCollection<IOrderEntry> listCollection = this.Transaction.OrderEntry_GetCollectionByOrderID(order.ID, false);

                        // Only the Advanced and Systemwide tax systems compute the partial tax;
                        // since dNewTax starts at 0, a partial tax of 2.25 makes dNewTax 2.25, and
                        // any other system leaves it at 0.
                        switch (Configuration.TaxSystem)
                        {
                            case TaxSystem.Advanced:
                                {
                                    dAmountTax = GetSumPartialTax(listCollection);
                                    if (dAmountTax != dNewTax)
                                    {
                                        dNewTax = (dAmountTax - dNewTax);
                                    }
                                }
                                break;
                            case TaxSystem.Systemwide:
                                {
                                    dAmountTax = GetSumPartialTax(listCollection);
                                    if (dAmountTax != dNewTax)
                                    {
                                        dNewTax = (dAmountTax - dNewTax);
                                    }
                                }
                                break;
                        }
                        dCurrentPayment = order.Deposit;

                        // With a purchase history, its RecallID becomes the reference number and
                        // its Total the payment total; without one, PaymentTotal is 0.
                        if (purchaseHistory != null)
                        {
                            //Deposit total.
                            this.ReceiptReferenceNumber = purchaseHistory.RecallID.ToString();
                            dOrderBalanceNew = (PaymentTotal - dCurrentPayment - PaymentTotal);
                            PaymentTotal = purchaseHistory.Total;
                        }
                        else
                        {
                            PaymentTotal = 0;
                        }

                        SubTotal = order.Total;
                        strComment = order.Comment;

                        strReferenceNumber = order.ReferenceNumber;
                        //Delta - Deposit show when go to recall/open order
                        //this DELTA_DEPOSIT using of TRANSACTION_ITEM
                        DepositTotal = transacionItemOrg.DeltaDeposit;
                        Subtotal2 = 0;

                        //Get SubTotal
                        decimal totalTaxAmountTransaction = (decimal)this.Transaction.OrderEntry_GetCollectionByOrderID(order.ID, false)
                            .Sum(ti => (ti.Price*(decimal)ti.QuantityRTD));
                        // totalTaxAmountTransaction above is the sum of the order entries' Price
                        // times QuantityRTD; this adds the tax of the current transaction's lines
                        // with a positive QuantityRTD, each QuantityRTD times
                        // TaxAmountForSingleItem.
                        decimal totalTaxAmount_RTD = this.Transaction.TransactionItemCollection
                                                            .Where(a => a.QuantityRTD > 0)
                                                            .Sum(tx => ((decimal)tx.QuantityRTD*tx.TaxAmountForSingleItem));

                        // Delta deposits of every order history of this order, subtracted from the
                        // balance below.
                        decimal DeltaDeposits = this.Transaction.OrderHistory_GetCollectionByOrderID(order.ID).Sum(a => a.DeltaDeposit);
                        if (order != null)
                        {
                            Deposit = order.Deposit;
                            // Example: Total 100, entry value 40, dNewTax 3, line tax 0 and delta
                            // deposits 20 give a new balance of 100 - 43 - 20 = 37.
                            dOrderBalanceNew = order.Total - (totalTaxAmountTransaction + dNewTax + totalTaxAmount_RTD) - DeltaDeposits;
                        }
                        // TotalDue adds this history's DeltaDeposit to the purchase history total,
                        // or to 0 when none was found.
                        TotalDue = PaymentTotal + DepositTotal;
                        sTransactionNumber = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(
                                    journal.TransactionType,
                                    sTransactionNameNoNone);
                        // An order ID of 0 leaves the reference caption empty.
                        this.ReceiptReferenceNumberCaption = order.ID.ToString() == "0" ? "" : string.Format("{0} #", sTransactionNumber);                                
                    }
                }
            }
            else
            {
                // This path reads purchaseHistory without a null check, so a purchase history must
                // have been found. A positive RecallID takes the payment total from the recalled
                // order; otherwise it comes from the tender totals.
                if (purchaseHistory.RecallID > 0)
                {
                    var fullOrder = this.Transaction.Order_GetFullByID(purchaseHistory.RecallID);
                    if (fullOrder != null)
                    {
                        PaymentTotal = fullOrder.Total;
                        dOrderBalanceNew = PaymentTotal - fullOrder.Deposit - PaymentTotal;
                    }
                }
                else
                {
                    PaymentTotal = purchaseHistory.TenderTotalsCollection.Sum(a => a.AmountTendered);
                }

                // TotalP here sums tender entries rather than tender totals, and TotalDue equals
                // the purchase history Total.
                TotalP = purchaseHistory.TenderEntryCollection.Sum(t => t.Amount);
                Discount = purchaseHistory.TransactionDiscount;
                DebitSurcharge = purchaseHistory.DebitSurcharge;
                CashBackSurcharge = purchaseHistory.CashBackSurcharge;
                SubTotal = purchaseHistory.Total;
                // Transaction comment
                strComment = purchaseHistory.Comment;
                Tax = purchaseHistory.SalesTax;
                strReferenceNumber = purchaseHistory.ReferenceNumber;
                TotalDue = purchaseHistory.Total;
            }
            
            // ReceiptName is the gift receipt caption on every path.
            this.ReceiptName = ReceiptHelper.GetByLanguage("transactionGiftReceipt");
            this.ReceiptTransactionName = transactionName;
            this.Type = this.Journal.TransactionType;
            //Get transaction id
            this.ReceiptTransactionNumber = transactionNumberID;
            //Transaction number caption
            this.ReceiptTransactionNumberCaption = string.Format("{0} #", NumberTranslator);

            // A customer whose account receivable has a non-null AccountReceivables collection
            // replaces the transaction number with its ReceivableId; the caption is rebuilt
            // unchanged.
            if(this.journal.Customer != null)
            {
                if (this.journal.Customer.CustomerAccountReceivable?.AccountReceivables != null)
                {
                    //Set receivable id from account receivable
                    this.ReceiptTransactionNumber = this.journal.Customer.CustomerAccountReceivable.ReceivableId;
                    this.ReceiptTransactionNumberCaption = string.Format("{0} #", NumberTranslator);
                }
            }

            this.ReceiptReferenceType = TransactionType.SALE;
            //Receipt date time
            this.Date = ReceiptHelper.CheckDateOnReceipt(this.journal.Time);
            this.Time = ReceiptHelper.CheckTimeOnReceipt(this.journal.Time);
            this.TotalTenderIn = TotalP;
            this.Total = SubTotal;
            // Deposit takes the order history's DeltaDeposit and DepositTotal the order's full
            // Deposit; on the purchase history path both stay 0.
            this.Deposit = DepositTotal;
            this.DepositTotal = Deposit;
            this.OrderBalanceNew = dOrderBalanceNew;
            this.SalesTax = Tax;
            // SubTotal excludes tax, e.g. a Total of 107 with 7 tax gives 100.
            this.SubTotal = (SubTotal - Tax);
            this.Barcode = transactionNumberID;
            this.Comment = strComment;
            this.ReferenceNumber = strReferenceNumber;
            this.Discount = Discount;
            this.DebitSurcharge = DebitSurcharge;
            this.CashBackSurcharge = CashBackSurcharge;
            this.TotalDue = TotalDue;
            this.SalesTaxPurchased = Tax;
            this.TotalPurchased = PaymentTotal;
            // Subtotal2 is 0 on every path, so SubtotalPurchased is always 0.
            this.SubtotalPurchased = Subtotal2;
            #endregion            
        }

        /// <summary>
        /// Get part of cost tax
        /// </summary>
        /// <param name="orderEntries">input order entries</param>
        /// <returns>Sum part of tax</returns>
        decimal GetSumPartialTax(ObservableCollection<IOrderEntry> orderEntries)
        {
            // Sums, for each entry flagged Taxable == 1 that has an item tax collection, Price
            // times each tax Percentage over 100 times QuantityRTD, so two rates on one entry both
            // add. Null or empty input gives 0.
            decimal sum = 0;
            if (orderEntries != null && orderEntries.Any())
            {
                foreach (IOrderEntry orderEntry in orderEntries)
                {
                    if (orderEntry.Taxable == 1
                        && orderEntry.Item != null
                        && orderEntry.Item.ItemTax != null
                        && orderEntry.Item.ItemTax.SalesTaxCollection != null)
                    {
                        foreach (ISalesTax salesTaxEntry in orderEntry.Item.ItemTax.SalesTaxCollection)
                        {
                            sum += orderEntry.Price * (decimal)(salesTaxEntry.Percentage / 100) * (decimal)orderEntry.QuantityRTD;
                        }
                    }
                }
            }
            // Rounding applies once to the total, not per entry, using Math.Round's default
            // banker's rounding to 2 decimals, so 0.125 becomes 0.12.
            return Math.Round(sum, 2);
        }
    }
}
