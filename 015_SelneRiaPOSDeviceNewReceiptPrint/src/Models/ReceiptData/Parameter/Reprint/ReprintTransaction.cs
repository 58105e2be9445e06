/*
 * Fills the receipt parameters used to reprint a journaled transaction. Order-type journals that
 * have an order history id take their totals, deposits and balance from the order and its entries.
 * Any other journal takes them from the purchase history. Both branches then feed one shared block
 * that assigns every receipt property. The Transaction service is used throughout for history,
 * order and tender lookups.
 */
#region

using System;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;

#endregion

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Reprint
{
  public class ReprintTransaction : ReceiptTransaction
  {
    /// <summary>
    /// The journal supplies the transaction type, reference ID, order history ID, customer and time
    /// for the reprint.
    /// </summary>
    readonly IJournal journal;

    public ReprintTransaction(IJournal journal)
    {
      this.journal = journal;
    }

    public IJournal Journal
    {
      get { return journal; }
    }

    /// <summary>
    /// Gathers the values in locals first and assigns all receipt properties at the end. Values the
    /// chosen branch does not set keep their zero or empty starting value.
    /// </summary>
    protected override void OnGetParameterValue()
    {
      // Builds a template key such as "transactionOrderIn", which is then resolved through the
      // localized receipt strings.
      var transactionInTheReceipt = "transaction" + Enum.GetName(typeof (TransactionType), Journal.TransactionType);
      var captionTransaction = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(journal.TransactionType, transactionInTheReceipt);
      var transactionNumberCaption = TRANSACTION;
      var documentType = TRANSACTION;
      var transactionNumber = journal.ReferenceID;
      var orderHistoryId = journal.OrderHistoryID;
      var orderHistory = Transaction.OrderHistory_GetByID(orderHistoryId);
      IPurchaseHistory purchaseHistory;

      // A purchase history is looked up for a sale linked to the order history through a positive
      // transaction number. Otherwise it is looked up by the journal's reference ID.
      if (orderHistory != null && orderHistory.TransactionNumber > 0)
        purchaseHistory = Transaction.PurchaseHistory_GetFullByTransactionNumber(orderHistory.TransactionNumber);
      else
        purchaseHistory = Transaction.PurchaseHistory_GetFullByTransactionNumber(transactionNumber);

      var tenderIn = 0m;
      var total = 0m;
      var totalPurchased = 0m;
      var deposit = 0m;
      var salesTax = 0m;
      var depositTotal = 0m;
      var orderBalanceNew = 0m;
      var comment = "";
      var referenceNumber = "";
      var transactionDiscount = 0m;
      var debitSurcharge = 0m;
      var cashBackSurcharge = 0m;
      var totalDue = 0m;
      var subTotalPurchased = 0m;
      
      // This is the same set of types that ReceiptHelper.IsOrderType checks.
      var transactionType = Journal.TransactionType == TransactionType.OrderOnAccount ||
                            Journal.TransactionType == TransactionType.OrderOut ||
                            Journal.TransactionType == TransactionType.OrderIn ||
                            Journal.TransactionType == TransactionType.PrePayment;

      IOrder order = null;
      if (transactionType && journal.OrderHistoryID > 0)
      {
        // The caption here uses the type of the current live transaction, not the journal's type.
        documentType = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(this.Transaction.Transaction_TransactionType, transactionInTheReceipt);
        var orderHis = Transaction.OrderHistory_GetByID(journal.OrderHistoryID);
        if (orderHis != null)
        {
          // An order history tied to a sale (nonzero transaction number) switches the captions to
          // the sales receipt wording, unless the journal is a return.
          if (orderHis.TransactionNumber != 0
              && journal.TransactionType != TransactionType.Return)
          {
            captionTransaction = SharedConstants.RECEIPT_ACTION_SALESRECEIPT_MESSAGE;
            documentType = ReceiptHelper.GetByLanguage(TRANSACTION);
          }

          order = this.Transaction.Order_GetFullByID(orderHis.OrderID);
          var taxCalculated = 0m;
          var taxCaculatedOrigin = 0m;
          var orderDeposit = 0m;

          if (order != null)
          {
            depositTotal = order.Deposit;
            if (order.TenderTotalsCollection != null)
              tenderIn = order.TenderTotalsCollection.Sum(a => a.AmountTendered);
            salesTax = order.Tax;

            var orderEntries = Transaction.OrderEntry_GetCollectionByOrderID(order.ID);
            // taxCaculatedOrigin starts at 0, so in both tax systems it ends equal to the summed
            // entry tax. For example, 1.50 in entry tax gives 1.50. Any other tax system leaves it
            // at 0.
            switch (Configuration.TaxSystem)
            {
              case TaxSystem.Inclusive:
                taxCalculated = GetSumPartialTax(orderEntries);
                if (taxCalculated != taxCaculatedOrigin)
                {
                  taxCaculatedOrigin = taxCalculated - taxCaculatedOrigin;
                }
                break;
              case TaxSystem.Exclusive:
                taxCalculated = GetSumPartialTax(orderEntries);
                if (taxCalculated != taxCaculatedOrigin)
                  taxCaculatedOrigin = taxCalculated - taxCaculatedOrigin;
                break;
            }
            
            orderDeposit = order.Deposit;

            if (purchaseHistory != null)
            {
              // The recalled order number from the purchase history becomes the receipt reference
              // number.
              ReceiptReferenceNumber = purchaseHistory.RecallID.ToString();
              orderBalanceNew = totalPurchased - orderDeposit - totalPurchased;
              totalPurchased = purchaseHistory.Total;
            }
            else
            {
              totalPurchased = 0;
            }

            total = order.Total;
            comment = order.Comment;
            referenceNumber = order.ReferenceNumber;
            deposit = orderHis.DeltaDeposit;
            subTotalPurchased = 0;

            // The new balance is the order total minus four parts: the entry value (price ×
            // quantity), the computed entry tax, the tax on current transaction items with
            // positive quantity, and the sum of all deposit deltas. For example, 100 − (60 + 5 +
            // 0) − 20 = 15.
            var orderEntriesTotal = Transaction.OrderEntry_GetCollectionByOrderID(order.ID).Sum(ti => ti.Price*(decimal) ti.QuantityRTD);
            var itemsTax = Transaction.TransactionItemCollection.Where(a => a.QuantityRTD > 0).Sum(tx => (decimal) tx.QuantityRTD*tx.TaxAmountForSingleItem);
            var deltaDeposits = Transaction.OrderHistory_GetCollectionByOrderID(order.ID).Sum(a => a.DeltaDeposit);
            if (order != null)
            {
              depositTotal = order.Deposit;
              orderBalanceNew = order.Total - (orderEntriesTotal + taxCaculatedOrigin + itemsTax) - deltaDeposits;
            }

            // The amount due is the purchased total plus this history record's own deposit change.
            totalDue = totalPurchased + deposit;
            transactionNumberCaption = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(journal.TransactionType, transactionInTheReceipt);
            // An order ID of 0 leaves the reference caption blank.
            ReceiptReferenceNumberCaption = order.ID.ToString() == "0" ? "" : string.Format("{0} #", transactionNumberCaption);
          }
        }
      }
      else
      {
        // Non-order path: every figure comes from the purchase history.
        if (purchaseHistory.RecallID > 0)
        {
          order = Transaction.Order_GetFullByID(purchaseHistory.RecallID);
          if (order != null)
          {
            totalPurchased = order.Total;
            orderBalanceNew = totalPurchased - order.Deposit - totalPurchased;
          }
        }
        else
        {
          // Without a recalled order, the purchased amount is the sum of the tendered amounts; a
          // sale read back from the store database carries no tender totals, which sum to zero.
          totalPurchased = purchaseHistory.TenderTotalsCollection?.Sum(a => a.AmountTendered) ?? 0;
        }

        // Tender in is the sum of the tender entry amounts, not the tender totals.
        tenderIn = purchaseHistory.TenderEntryCollection.Sum(t => t.Amount);
        total = purchaseHistory.Total;
        comment = purchaseHistory.Comment;
        salesTax = purchaseHistory.SalesTax;
        referenceNumber = purchaseHistory.ReferenceNumber;
        transactionDiscount = purchaseHistory.TransactionDiscount;
        debitSurcharge = purchaseHistory.DebitSurcharge;
        cashBackSurcharge = purchaseHistory.CashBackSurcharge;
        totalDue = purchaseHistory.Total;
      }

      ReceiptName = ReceiptHelper.GetByLanguage("transactionGiftReceipt"); 
      ReceiptTransactionName = captionTransaction;
      Type = Journal.TransactionType;
      ReceiptTransactionNumber = transactionNumber;
      ReceiptTransactionNumberCaption = string.Format("{0} #", documentType);
      // A customer with account receivables gets the receivable ID printed in place of the
      // reference ID.
      if (journal.Customer != null)
      {
        if (journal.Customer.CustomerAccountReceivable?.AccountReceivables != null)
        {
          this.ReceiptTransactionNumber = journal.Customer.CustomerAccountReceivable.ReceivableId;
          this.ReceiptTransactionNumberCaption = string.Format("{0} #", documentType);
        }
      }

      ReceiptReferenceType = TransactionType.Journal;
      Date = ReceiptHelper.CheckDateOnReceipt(journal.Time);
      Time = ReceiptHelper.CheckTimeOnReceipt(journal.Time);
      TotalTenderIn = tenderIn;
      Total = total;

      // Change given shows as negative foreign amounts on the journal's transaction. These are
      // summed and negated, so −5 and −2.50 give a tender out of 7.50.
      decimal totalTenderOut = this.Transaction.TenderEntry_GetCollectionByTransactionNumber(Journal.TransactionNumber).Where(a => a.AmountForeign < 0)
        .Sum(a => a.AmountForeign);
      TotalTenderOut = totalTenderOut * -1;

      Deposit = deposit;
      DepositTotal = depositTotal;
      OrderBalanceNew = orderBalanceNew;
      SalesTax = salesTax;
      // The subtotal is the total minus tax. A total of 107 with tax of 7 gives 100.
      SubTotal = total - salesTax;
      
      Barcode = transactionNumber;
      Comment = comment;
      ReferenceNumber = referenceNumber;
      Discount = transactionDiscount;
      DebitSurcharge = debitSurcharge;
      CashBackSurcharge = cashBackSurcharge;
      TotalDue = totalDue;
      SalesTaxPurchased = salesTax;
      TotalPurchased = totalPurchased;
      // subTotalPurchased is 0 on both paths.
      SubtotalPurchased = subTotalPurchased;

    }

    /// <summary>
    /// Sums price × (percentage / 100) × quantity over each sales tax of each taxable entry.
    /// Entries that are non-taxable, or that lack an item, item tax or sales tax list, are skipped.
    /// Price 10 and quantity 2 with taxes of 5% and 8% give 1.00 + 1.60 = 2.60. Math.Round without
    /// a mode rounds midpoints to even, so 0.125 becomes 0.12.
    /// </summary>
    private decimal GetSumPartialTax(System.Collections.ObjectModel.ObservableCollection<IOrderEntry> orderEntries)
    {
      decimal taxCalculated = 0;
      if (orderEntries != null && orderEntries.Any())
      {
        foreach (var orderEntry in orderEntries)
        {
          //order entry non taxable
          if (orderEntry.Taxable != OrderEntryTaxable.Taxable)
            continue;

          //item or item tax not found
          if (orderEntry.Item == null || orderEntry.Item.ItemTax == null)
            continue;

          //sales tax not specified on item tax
          if (orderEntry.Item.ItemTax.SalesTaxCollection == null)
            continue;

          foreach (var itemTax in orderEntry.Item.ItemTax.SalesTaxCollection)
          {
            taxCalculated += orderEntry.Price*(decimal) (itemTax.Percentage/100)*(decimal)orderEntry.QuantityRTD;
          }
        }
      }

      return Math.Round(taxCalculated, 2);
    }
  }
}
