namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
  using global::SelneRia.POS.Core.Shared;
  using SelneRia.POS.Core.Shared.Enumerations;
  using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
  using SelneRia.POS.Receipt.Helpers;
  using SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Enums;
  using System;
  using System.Linq;

  /// <summary>
  /// A collection of information about a receipt
  /// </summary>
  internal class ReceiptTransaction : ParameterBase
  {
    /// <summary>
    /// Default transaction name and the text of the reference caption. Changing it changes what
    /// receipts print, for example "Transaction #".
    /// </summary>
    public const string TRANSACTION = "Transaction";

    /// <summary>
    /// Gets or sets the name of the receipt transation.
    /// </summary>
    /// <value>
    /// The name of the receipt transation.
    /// </value>
    [ParameterValue]
    public string ReceiptTransactionName { get; set; }

    /// <summary>
    /// Gets or sets the name of the receipt.
    /// </summary>
    /// <value>
    /// The name of the receipt.
    /// </value>
    [ParameterValue]
    public string ReceiptName { get; set; }

    /// <summary>
    /// Gets or sets the reference number.
    /// </summary>
    /// <value>
    /// The reference number.
    /// </value>
    [ParameterValue]
    public string ReceiptReferenceNumber { get; set; }

    /// <summary>
    /// Gets or sets the reference number caption.
    /// </summary>
    /// <value>
    /// The reference number caption.
    /// </value>
    [ParameterValue]
    public string ReceiptReferenceNumberCaption { get; set; }

    /// <summary>
    /// Gets or sets the transaction number caption.
    /// </summary>
    /// <value>
    /// The transaction number caption.
    /// </value>
    [ParameterValue]
    public string ReceiptTransactionNumberCaption { get; set; }

    /// <summary>
    /// Gets or sets the transaction number.
    /// </summary>
    /// <value>
    /// The transaction number.
    /// </value>
    [ParameterValue]
    public int ReceiptTransactionNumber { get; set; }

    /// <summary>
    /// The date this receipt was closed.
    /// </summary>
    [ParameterValue]
    public string Date { get; set; }

    /// <summary>
    /// The time this transaction was closed.
    /// </summary>
    [ParameterValue]
    public string Time { get; set; }

    /// <summary>
    /// Gets or sets the total amount of payment.
    /// </summary>
    /// <value>
    /// The total amount of the payment.
    /// </value>
    [ParameterValue]
    public decimal TotalTenderOut { get; set; }

    /// <summary>
    /// Gets or sets the total amount of refund.
    /// </summary>
    /// <value>
    /// The total amount of the refund.
    /// </value>
    [ParameterValue]
    public decimal TotalTenderIn { get; set; }

    /// <summary>
    /// The subtotal difference between the subtotal before discount (in the Discount column) and the current subtotal (in the TotalPurchased column).
    /// </summary>
    [ParameterValue]
    public decimal SubTotal { get; set; }

    /// <summary>
    /// The total of the transaction, after discounting but not including any completion charges like tax or a bottle bill surcharge.
    /// </summary>
    [ParameterValue]
    public decimal Total { get; set; }

    /// <summary>
    /// Change due from customer at the end of the transaction.
    /// </summary>
    [ParameterValue]
    public decimal Change { get; set; }

    /// <summary>
    /// Holds the number to what we can specify to print on a receipt. Example the customer bought the item.
    /// </summary>
    [ParameterValue]
    public decimal CashTendered { get; set; }

    /// <summary>
    /// The barcode.
    /// </summary>
    [ParameterValue]
    public long Barcode { get; set; }

    /// <summary>
    /// The total sales tax for this transaction.
    /// </summary>
    [ParameterValue]
    public decimal SalesTax { get; set; }

    /// <summary>
    /// discount amount is the total discounted amount.
    /// </summary>
    [ParameterValue]
    public decimal Discount { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    [ParameterValue(EnumPrefix = "transaction")]
    public TransactionType Type { get; set; }

    /// <summary>
    /// Gets or sets the subtotal purchased.
    /// </summary>
    /// <value>
    /// The subtotal purchased.
    /// </value>
    [ParameterValue]
    public decimal SubtotalPurchased { get; set; }

    /// <summary>
    /// The amount of surcharge taken for using the debit card.
    /// </summary>
    [ParameterValue]
    public decimal DebitSurcharge { get; set; }

    /// <summary>
    /// The amount of surcharge the customer paid for receiving cashback
    /// </summary>
    [ParameterValue]
    public decimal CashBackSurcharge { get; set; }

    /// <summary>
    /// The amount due given by the customer.
    /// </summary>
    [ParameterValue]
    public decimal TotalDue { get; set; }

    /// <summary>
    /// The remaining amount to be paid.
    /// </summary>
    [ParameterValue]
    public decimal Balance { get; set; }

    /// <summary>
    /// Gets or sets the change food stamp.
    /// </summary>
    /// <value>
    /// The change food stamp.
    /// </value>
    [ParameterValue]
    public decimal ChangeFoodStamp { get; set; }

    /// <summary>
    /// Gets or sets the order balance.
    /// </summary>
    /// <value>
    /// The order balance.
    /// </value>
    [ParameterValue]
    public decimal OrderBalance { get; set; }

    /// <summary>
    /// Gets or sets the new order balance.
    /// </summary>
    /// <value>
    /// The new order balance.
    /// </value>
    [ParameterValue]
    public decimal OrderBalanceNew { get; set; }

    /// <summary>
    /// The ID number of this transaction.
    /// </summary>
    [ParameterValue]
    public int OrderID { get; set; }

    /// <summary>
    /// The date the order was placed for.
    /// </summary>
    [ParameterValue]
    public string OrderDueDate { get; set; }

    /// <summary>
    /// Time the order was placed for.
    /// </summary>
    [ParameterValue]
    public string OrderDueTime { get; set; }

    /// <summary>
    /// The entered text from the Comment control.
    /// </summary>
    [ParameterValue]
    public string Comment { get; set; }

    /// <summary>
    /// A value indicating the customer’s deposit to the store.
    /// </summary>
    [ParameterValue]
    public decimal Deposit { get; set; }

    /// <summary>
    /// Gets or sets the deposit previous.
    /// </summary>
    /// <value>
    /// The deposit previous.
    /// </value>
    [ParameterValue]
    public decimal DepositPrevious { get; set; }

    /// <summary>
    /// Gets or sets the deposit total.
    /// </summary>
    /// <value>
    /// The deposit total.
    /// </value>
    [ParameterValue]
    public decimal DepositTotal { get; set; }

    /// <summary>
    /// Gets or sets the discount method.
    /// </summary>
    /// <value>
    /// The discount method.
    /// </value>
    [ParameterValue]
    public string DiscountMethod { get; set; }

    /// <summary>
    /// Gets or sets the discount percent.
    /// </summary>
    /// <value>
    /// The discount percent.
    /// </value>
    [ParameterValue]
    public decimal DiscountPercent { get; set; }

    /// <summary>
    /// Gets or sets the discount purchased.
    /// </summary>
    /// <value>
    /// The discount purchased.
    /// </value>
    [ParameterValue]
    public decimal DiscountPurchased { get; set; }

    /// <summary>
    /// Gets or sets the drop amount.
    /// </summary>
    /// <value>
    /// The drop amount.
    /// </value>
    [ParameterValue]
    public decimal DropAmount { get; set; }

    /// <summary>
    /// Gets or sets the drop comment.
    /// </summary>
    /// <value>
    /// The drop comment.
    /// </value>
    [ParameterValue]
    public string DropComment { get; set; }

    /// <summary>
    /// the short name of the transaction type(e.g. S for sales, M for management "Money").
    /// </summary>
    [ParameterValue]
    public string Name { get; set; }

    /// <summary>
    /// The ID number of the transaction type.
    /// </summary>
    [ParameterValue]
    public int Number { get; set; }

    /// <summary>
    /// The type of payment tendered in the customer payment. CreditCard and ACH are possible values.
    /// </summary>
    [ParameterValue]
    public string Payment { get; set; }

    /// <summary>
    /// Gets or sets the payment amount.
    /// </summary>
    /// <value>
    /// The payment amount.
    /// </value>
    [ParameterValue]
    public decimal PaymentAmount { get; set; }

    /// <summary>
    /// Gets or sets the payment comment.
    /// </summary>
    /// <value>
    /// The payment comment.
    /// </value>
    [ParameterValue]
    public string PaymentComment { get; set; }

    /// <summary>
    /// The recipient of the transaction, as specified through the Payment support code SC.
    /// </summary>
    [ParameterValue]
    public string PaymentRecipient { get; set; }

    /// <summary>
    /// Gets or sets the price level.
    /// </summary>
    /// <value>
    /// The price level.
    /// </value>
    [ParameterValue]
    public PriceLevelEnum PriceLevel { get; set; }

    /// <summary>
    /// Gets or sets the purchase limit purchase.
    /// </summary>
    /// <value>
    /// The purchase limit purchase.
    /// </value>
    [ParameterValue]
    public string PurchaseLimitPurchase { get; set; }

    /// <summary>
    /// Gets or sets the purchase limit points.
    /// </summary>
    /// <value>
    /// The purchase limit points.
    /// </value>
    [ParameterValue]
    public string PurchaseLimitPoints { get; set; }

    /// <summary>
    /// Gets or sets the purchase limit units.
    /// </summary>
    /// <value>
    /// The purchase limit units.
    /// </value>
    [ParameterValue]
    public string PurchaseLimitUnits { get; set; }

    /// <summary>
    /// A value that indicates whether this transaction is recalled for any kind of payment or deposit.
    /// </summary>
    [ParameterValue]
    public bool Recalled { get; set; }

    /// <summary>
    /// Gets or sets the reference identifier.
    /// </summary>
    /// <value>
    /// The reference identifier.
    /// </value>
    [ParameterValue]
    public int ReferenceID { get; set; }

    /// <summary>
    /// Gets or sets the reference number.
    /// </summary>
    /// <value>
    /// The reference number.
    /// </value>
    [ParameterValue]
    public string ReferenceNumber { get; set; }

    /// <summary>
    /// Gets or sets the sales tax purchased.
    /// </summary>
    /// <value>
    /// The sales tax purchased.
    /// </value>
    [ParameterValue]
    public decimal SalesTaxPurchased { get; set; }

    /// <summary>
    /// Gets or sets the sales tax on order.
    /// </summary>
    /// <value>
    /// The sales tax on order.
    /// </value>
    [ParameterValue]
    public decimal SalesTaxOnOrder { get; set; }

    /// <summary>
    /// Gets or sets the sub referefence identifier.
    /// </summary>
    /// <value>
    /// The sub referefence identifier.
    /// </value>
    [ParameterValue]
    public int SubreferenceID { get; set; }

    /// <summary>
    /// The subtotal remaining after the current entry. When tax is added to the total due, this is the subtotal BEFORE tax has been added.
    /// </summary>
    [ParameterValue]
    public decimal TotalPurchased { get; set; }

    /// <summary>
    /// Gets or sets the sub total on order.
    /// </summary>
    /// <value>
    /// The sub total on order.
    /// </value>
    [ParameterValue]
    public decimal SubTotalOnOrder { get; set; }

    /// <summary>
    /// A Boolean value indicating whether the transaction is taxable.
    /// </summary>
    [ParameterValue]
    public bool Taxable { get; set; }

    /// <summary>
    /// Gets or sets the total exclsv purchased.
    /// </summary>
    /// <value>
    /// The total exclsv purchased.
    /// </value>
    [ParameterValue]
    public decimal TotalExclsvPurchased { get; set; }

    /// <summary>
    /// Gets or sets the total on order.
    /// </summary>
    /// <value>
    /// The total on order.
    /// </value>
    [ParameterValue]
    public decimal TotalOnOrder { get; set; }

    /// <summary>
    /// Gets or sets the total tendered.
    /// </summary>
    /// <value>
    /// The total tendered.
    /// </value>
    [ParameterValue]
    public decimal TotalTendered { get; set; }

    /// <summary>
    /// Gets or sets the total weight.
    /// </summary>
    /// <value>
    /// The total weight.
    /// </value>
    [ParameterValue]
    public decimal TotalWeight { get; set; }

    /// <summary>
    /// Gets or sets the total weight on order.
    /// </summary>
    /// <value>
    /// The total weight on order.
    /// </value>
    [ParameterValue]
    public decimal TotalWeightOnOrder { get; set; }

    /// <summary>
    /// Gets or sets the total weight purchased.
    /// </summary>
    /// <value>
    /// The total weight purchased.
    /// </value>
    [ParameterValue]
    public decimal TotalWeightPurchased { get; set; }

    /// <summary>
    /// Gets or sets the total quantity.
    /// </summary>
    /// <value>
    /// The total quantity.
    /// </value>
    [ParameterValue]
    public double TotalQuantity { get; set; }

    /// <summary>
    /// Gets or sets the total quantity on order.
    /// </summary>
    /// <value>
    /// The total quantity on order.
    /// </value>
    [ParameterValue]
    public double TotalQuantityOnOrder { get; set; }

    /// <summary>
    /// Gets or sets the total quantity purchased.
    /// </summary>
    /// <value>
    /// The total quantity purchased.
    /// </value>
    [ParameterValue]
    public double TotalQuantityPurchased { get; set; }

    /// <summary>
    /// The number of items included in the receipt.
    /// </summary>
    [ParameterValue]
    public int EntryCount { get; set; }

    /// <summary>
    /// Gets or sets the type of the receipt reference.
    /// </summary>
    /// <value>
    /// The type of the receipt reference.
    /// </value>
    [ParameterValue(EnumPrefix = "transaction")]
    public TransactionType ReceiptReferenceType { get; set; }

    /// <summary>
    /// Gets or sets the name of the receipt reference.
    /// </summary>
    /// <value>
    /// The name of the receipt reference.
    /// </value>
    [ParameterValue]
    public string ReceiptReferenceName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [receipt returning items].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [receipt returning items]; otherwise, <c>false</c>.
    /// </value>
    [ParameterValue]
    public bool ReceiptReturningItems { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [receipt return mode].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [receipt return mode]; otherwise, <c>false</c>.
    /// </value>
    [ParameterValue]
    public bool ReceiptReturnMode { get; set; }

    /// <summary>
    /// The customer to whom the "Payout" action was directed,
    /// </summary>
    [ParameterValue]
    public string PayOutRecipient { get; set; }

    /// <summary>
    /// Gets or sets the account payment amount.
    /// </summary>
    /// <value>
    /// The account payment amount.
    /// </value>
    [ParameterValue]
    public decimal AccountPayment_Amount { get; set; }

    /// <summary>
    /// On the get parameter value.
    /// </summary>
    protected override void OnGetParameterValue()
    {
      // The "transaction" prefix matches the EnumPrefix on Type and ReceiptReferenceType, so keep
      // the two the same. For example, TransactionType.Cash gives "transactionCash". Enum.GetName
      // returns null for a value that is not a defined member, and concatenating null leaves just
      // "transaction".
      string transNameWithPrefix = "transaction" + Enum.GetName(typeof(TransactionType), ReceiptPrinterManager.Instance.TransactionType);

      // The caption is printed as "{caption} #" below. For example, a caption "X" prints as "X #".
      string transactionNumberCaption = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(ReceiptPrinterManager.Instance.TransactionType, transNameWithPrefix);

      // The name and reference locals start at defaults. The name is replaced below by the same
      // helper call with the same arguments that produced the caption.
      string receiptTransactionName = TRANSACTION;
      // The reference number stays "0". Because of that, the reference caption below is an empty
      // string.
      string receiptReferenceNumber = "0";
      string receiptReferenceNumberCaption = TRANSACTION;
      // This value feeds both ReceiptTransactionNumber and Number, so the two print the same
      // figure.
      int receiptTransactionNumber = this.Transaction.Transaction_Number;

      //Write the specific action message Ex. S, M,P
      receiptTransactionName = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(ReceiptPrinterManager.Instance.TransactionType, transNameWithPrefix);

      // The type, name and caption are all read from the shared ReceiptPrinterManager when Build
      // runs. Set the transaction type there before building.
      this.Type = ReceiptPrinterManager.Instance.TransactionType;
      // Update transaction receipt name and number value (Bug 2720)
      this.ReceiptTransactionName = receiptTransactionName;
      this.ReceiptTransactionNumber = receiptTransactionNumber;
      // Calculate receipt transaction caption
      this.ReceiptTransactionNumberCaption = string.Format("{0} #", transactionNumberCaption);

      // Calculate receipt reference number value
      this.ReceiptReferenceNumber = receiptReferenceNumber;

      // Calculate receipt reference number caption
      this.ReceiptReferenceNumberCaption = (receiptReferenceNumber == "0") ? "" : string.Format("{0} #", TRANSACTION);

      // Calculate the Reference type
      this.ReceiptReferenceType = TransactionType.Cash;

      // Apply receipt date format

      this.Date = Helpers.ReceiptHelper.CheckDateOnReceipt(DateTime.Now);
      // Date and Time each read the local clock in their own call during Build. They therefore
      // show when this object was built, in the format the helper applies.
      this.Time = Helpers.ReceiptHelper.CheckTimeOnReceipt(DateTime.Now);
      // Number carries the same value as ReceiptTransactionNumber.
      this.Number = receiptTransactionNumber;

      // The base hook runs last, after the fields above are set, and ParameterBase's version is
      // empty. Totals, order, deposit, drop and payment values are not set in this method. They
      // keep their defaults or whatever a caller assigned.
      base.OnGetParameterValue();
    }

    private string GetReceiptTransactionName(string receiptTransactionName, ref string transactionNumberCaption)
    {
      if (this.Transaction.Transaction_Number != 0)
      {
        receiptTransactionName = Core.Shared.SharedConstants.RECEIPT_ACTION_SALESRECEIPT_MESSAGE;
        transactionNumberCaption = ReceiptHelper.GetByLanguage(TRANSACTION);
      }

      return receiptTransactionName;
    }
  }
}
