using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter.Enums;
using System;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class ReceiptTransaction: ParameterBase
    {
        public const string TRANSACTION = "Transaction";

        [ParameterValue]
        public string ReceiptTransactionName { get; set; }

        [ParameterValue]
        public string ReceiptName { get; set; }

        [ParameterValue]
        public string ReceiptReferenceNumber { get; set; }

        [ParameterValue]
        public string ReceiptReferenceNumberCaption { get; set; }

        [ParameterValue]
        public string ReceiptTransactionNumberCaption { get; set; }

        [ParameterValue]
        public int ReceiptTransactionNumber { get; set; }

        [ParameterValue]
        public string Date { get; set; }

        [ParameterValue]
        public string Time { get; set; }

        [ParameterValue(IsCurrency = true, IsChangeCurrency = true)]
        public decimal TotalTenderOut { get; set; }

        [ParameterValue]
        public decimal TotalTenderIn { get; set; }

        [ParameterValue(IsCurrency = true, IsChangeCurrency = false)]
        public decimal SubTotal { get; set; }

        [ParameterValue(IsCurrency = true, IsChangeCurrency = false)]
        public decimal Total { get; set; }

        [ParameterValue]
        public decimal Change { get; set; }

        [ParameterValue]
        public decimal CashTendered { get; set; }

        [ParameterValue]
        public long Barcode { get; set; }

        [ParameterValue]
        public decimal SalesTax { get; set; }

        [ParameterValue]
        public decimal Discount { get; set; }

        [ParameterValue(EnumPrefix = "transaction")]
        public TransactionType Type { get; set; }

        [ParameterValue]
        public decimal SubtotalPurchased { get; set; }

        [ParameterValue]
        public decimal DebitSurcharge { get; set; }

        [ParameterValue]
        public decimal CashBackSurcharge { get; set; }

        [ParameterValue]
        public decimal TotalDue { get; set; }

        [ParameterValue]
        public decimal Balance { get; set; }

        [ParameterValue]
        public decimal ChangeFoodStamp { get; set; }

        [ParameterValue]
        public decimal OrderBalance { get; set; }

        [ParameterValue]
        public decimal OrderBalanceNew { get; set; }

        [ParameterValue]
        public int OrderID { get; set; }

        [ParameterValue]
        public string OrderDueDate { get; set; }

        [ParameterValue]
        public string OrderDueTime { get; set; }

        [ParameterValue]
        public string Comment { get; set; }

        [ParameterValue]
        public decimal Deposit { get; set; }

        [ParameterValue]
        public decimal DepositPrevious { get; set; }

        [ParameterValue]
        public decimal DepositTotal { get; set; }

        [ParameterValue]
        public string DiscountMethod { get; set; }

        [ParameterValue]
        public decimal DiscountPercent { get; set; }

        [ParameterValue]
        public decimal DiscountPurchased { get; set; }

        [ParameterValue]
        public decimal DropAmount { get; set; }

        [ParameterValue]
        public string DropComment { get; set; }

        [ParameterValue]
        public string Name { get; set; }

        [ParameterValue]
        public int Number { get; set; }

        [ParameterValue]
        public string Payment { get; set; }

        [ParameterValue]
        public decimal PaymentAmount { get; set; }

        [ParameterValue]
        public string PaymentComment { get; set; }

        [ParameterValue]
        public string PaymentRecipient { get; set; }

        [ParameterValue]
        public PriceLevelEnum PriceLevel { get; set; }

        [ParameterValue]
        public string PurchaseLimitPurchase { get; set; }

        [ParameterValue]
        public string PurchaseLimitPoints { get; set; }

        [ParameterValue]
        public string PurchaseLimitUnits { get; set; }

        [ParameterValue]
        public bool Recalled { get; set; }

        [ParameterValue]
        public int ReferenceID { get; set; }

        [ParameterValue]
        public string ReferenceNumber { get; set; }

        [ParameterValue]
        public decimal SalesTaxPurchased { get; set; }

        [ParameterValue]
        public decimal SalesTaxOnOrder { get; set; }

        [ParameterValue]
        public int SubreferenceID { get; set; }

        [ParameterValue]
        public decimal TotalPurchased { get; set; }

        [ParameterValue]
        public decimal SubTotalOnOrder { get; set; }

        [ParameterValue]
        public bool Taxable { get; set; }

        [ParameterValue]
        public decimal TotalExclsvPurchased { get; set; }

        [ParameterValue]
        public decimal TotalOnOrder { get; set; }

        [ParameterValue]
        public decimal TotalTendered { get; set; }

        [ParameterValue]
        public decimal TotalWeight { get; set; }

        [ParameterValue]
        public decimal TotalWeightOnOrder { get; set; }

        [ParameterValue]
        public decimal TotalWeightPurchased { get; set; }

        [ParameterValue]
        public double TotalQuantity { get; set; }

        [ParameterValue]
        public double TotalQuantityOnOrder { get; set; }

        [ParameterValue]
        public double TotalQuantityPurchased { get; set; }

        [ParameterValue]
        public int EntryCount { get; set; }

        [ParameterValue(EnumPrefix = "transaction")]
        public TransactionType ReceiptReferenceType { get; set; }

        [ParameterValue]
        public string ReceiptReferenceName { get; set; }

        [ParameterValue]
        public bool ReceiptReturningItems { get; set; }

        [ParameterValue]
        public bool ReceiptReturnMode { get; set; }

        [ParameterValue]
        public string PayOutRecipient { get; set; }

        [ParameterValue]
        public decimal AccountPayment_Amount { get; set; }

        protected override void OnGetParameterValue()
        {
            string transactionPrefix = "transaction" + Enum.GetName(typeof(TransactionType), Transaction.Transaction_TransactionType);

            string receiptTransactionName = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(Transaction.Transaction_TransactionType, transactionPrefix);
            string referenceNumberCaption = TRANSACTION;

            string transactionReferenceNumber = (Transaction.RecallType != RecallType.NoRecall && Transaction.RecallType != RecallType.Refund) ? Transaction.Transaction_ReferenceNumber : "0";

            string numberCaption = TRANSACTION;
            int transactionNumber = Transaction.Transaction_Number;
            decimal totalForDisplay = Transaction.Transaction_Total;
            decimal subtotalPurchased = Transaction.Transaction_SubTotal;
            decimal totalPurchased = Transaction.Transaction_TotalTendered - Transaction.Transaction_Change;

            decimal additionalDeposit = default(decimal);
            decimal deposit = default(decimal);
            decimal depositBalance = default(decimal);

            decimal taxForDisplay = Transaction.Transaction_SalesTaxTotal;
            decimal salesTaxPurchased = taxForDisplay;

            decimal totalForCheckSate = Transaction.Transaction_Total;

            var isOrderType = ReceiptHelper.IsOrderType(Transaction.Transaction_TransactionType);

            IOrder order = null;

            if (Transaction.Order_RecbraneNiader != null)
            {
                order = Transaction.Order_GetByID(Transaction.Order_RecbraneNiader.ID, false);
                if (order != null)
                {
                    deposit = order.Deposit;
                    depositBalance = Transaction.Order_RemainingBalance - deposit;
                }
            }

            var quantity = 0d;
            var quantityPurchased = 0d;
            bool forceZero = false;

            switch (Transaction.RecallType)
            {
                case RecallType.NoRecall:
                    {
                        if (isOrderType)
                        {
                            numberCaption = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(Transaction.Transaction_TransactionType, transactionPrefix);

                            subtotalPurchased = default(decimal);
                            totalPurchased = default(decimal);
                            salesTaxPurchased = default(decimal);

                            switch (Transaction.OrderSaveType)
                            {
                                case OrderSaveType.Order:
                                    additionalDeposit = Transaction.Order_AdditionalDeposit;
                                    if (Transaction.Transaction_TransactionType == TransactionType.Return)
                                    {
                                        switch (Configuration.TaxSystem)
                                        {
                                            case TaxSystem.UsTax:
                                                totalPurchased = Math.Round(Transaction.TransactionItemCollection.Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.Quantity), 2);
                                                salesTaxPurchased = Math.Round(Transaction.TransactionItemCollection.Sum(ti => ti.TaxAmountForSingleItem * (decimal)ti.Quantity), 2);
                                                subtotalPurchased = totalPurchased - salesTaxPurchased;
                                                break;
                                            case TaxSystem.EuropeTax:
                                                totalPurchased = Math.Round(Transaction.TransactionItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.Quantity), 2);
                                                salesTaxPurchased = Math.Round(Transaction.TransactionItemCollection.Sum(ti => ti.TaxAmountForSingleItem * (decimal)ti.Quantity), 2);
                                                subtotalPurchased = totalPurchased - salesTaxPurchased;
                                                break;
                                        }

                                        totalForDisplay = additionalDeposit + totalPurchased;

                                        deposit = Transaction.Order_AdditionalDeposit;
                                        depositBalance = Transaction.Transaction_Total - totalPurchased - Transaction.Order_AdditionalDeposit;

                                        if (totalPurchased > decimal.Zero)
                                        {
                                            referenceNumberCaption = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(Transaction.Transaction_TransactionType, transactionPrefix);
                                            receiptTransactionName = GetReceiptTransactionName(receiptTransactionName, ref numberCaption);

                                            var isOrder = Transaction.OrderHistory_GetLastByOrderID(Transaction.Transaction_Number);
                                            if (isOrder != null)
                                            {
                                                transactionReferenceNumber = isOrder.OrderID.ToString();
                                                transactionNumber = isOrder.TransactionNumber;
                                            }
                                        }

                                        quantity = Transaction.TransactionItemCollection.Sum(ti => ti.Quantity);
                                    }
                                    else
                                    {
                                        totalForDisplay = additionalDeposit + totalPurchased;

                                        deposit = Transaction.Order_AdditionalDeposit;
                                        depositBalance = Transaction.Transaction_Total - deposit - Transaction.Order_TotalPurchased;
                                    }

                                    quantityPurchased = Transaction.TransactionItemCollection.Sum(ti => ti.QuantityOnOrder + ti.QuantityOnBackOrder);
                                    break;
                                case OrderSaveType.RecallReceipt:
                                    {
                                        if (Transaction.Order_RecbraneNiader != null)
                                        {
                                            var orderHistory = Transaction.OrderHistory_GetByOrderID(Transaction.Order_RecbraneNiader.ID);

                                            if (orderHistory != null)
                                            {
                                                additionalDeposit = orderHistory.DeltaDeposit;
                                            }
                                        }

                                        totalForDisplay = additionalDeposit + totalPurchased;

                                        deposit = Transaction.Order_PreviousDeposit + Transaction.Order_AdditionalDeposit;
                                        depositBalance = Transaction.Transaction_Total - Transaction.Order_TotalPurchased;

                                        if (Transaction.Transaction_TransactionType == TransactionType.OrderDeposit && Transaction.PaymentAmount.HasValue)
                                        {
                                            deposit = Transaction.PaymentAmount.Value;
                                            depositBalance = Transaction.Transaction_Total - Transaction.Order_TotalPurchased - deposit;
                                        }

                                        quantityPurchased = Transaction.TransactionItemCollection.Sum(ti => ti.QuantityOnOrder + ti.QuantityOnBackOrder);
                                    }
                                    break;
                            }
                        }
                        if (Transaction.Transaction_TransactionType == TransactionType.PurchaseOrder)
                        {
                            numberCaption = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(Transaction.Transaction_TransactionType, transactionPrefix);
                            subtotalPurchased = default(decimal);
                        }
                        else if (Transaction.Transaction_TransactionType == TransactionType.AccountPayment)
                        {
                            numberCaption = SharedConstants.TRANSACTION_ACCOUNTPAYMENT_CONTROLTITLE;
                        }
                        break;
                    }
                case RecallType.Void:
                    receiptTransactionName = SharedConstants.RECEIPT_ACTION_VOID_MESSAGE;
                    break;

                case RecallType.PickUp:
                    {
                        if (Transaction.OrderHistoryCollection == null || (Transaction.OrderHistoryCollection != null &&
                          !Transaction.OrderHistoryCollection.Any()))
                        {
                            subtotalPurchased = default(decimal);
                            totalPurchased = default(decimal);
                        }

                        referenceNumberCaption = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(Transaction.Transaction_TransactionType, transactionPrefix);
                        quantityPurchased = Transaction.TransactionItemCollection.Sum(ti => ti.QuantityOnOrder + ti.QuantityOnBackOrder);

                        switch (Transaction.OrderSaveType)
                        {
                            case OrderSaveType.RecallReceipt:
                                numberCaption = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(Transaction.Transaction_TransactionType, transactionPrefix);

                                var orderHistory = Transaction.OrderHistory_GetLastByOrderID(Transaction.Order_RecbraneNiader.ID);
                                if (orderHistory != null)
                                {
                                    additionalDeposit = orderHistory.DeltaDeposit;
                                }

                                totalPurchased = default(decimal);
                                subtotalPurchased = default(decimal);

                                totalForDisplay = totalPurchased + additionalDeposit;

                                var pickupOrders = Transaction.OrderHistory_GetCollectionByOrderID(Transaction.Order_RecbraneNiader.ID).Sum(a => a.DeltaDeposit > 0 ? a.DeltaDeposit : a.DeltaDeposit * (-1));

                                if (order != null)
                                {
                                    deposit = order.Deposit;
                                    depositBalance = order.Total - order.Deposit - Transaction.Order_TotalPurchased;
                                }
                                break;

                            case OrderSaveType.PickUpReceipt:
                                receiptTransactionName = GetReceiptTransactionName(receiptTransactionName, ref numberCaption);

                                if (transactionReferenceNumber == "0")
                                {
                                    Logger.WriteDebug("ReceiptTransaction - OnGetParameterValue", "" +
                                                    $"Transaction.Transaction_Number:{Transaction.Transaction_Number} " +
                                                    $"| Transaction.Transaction_ReferenceNumber " + Transaction.Transaction_ReferenceNumber +
                                                    $"| transactionNumber {transactionNumber}" +
                                                    $"| transactionReferenceNumber " + transactionReferenceNumber
                                                    );
#if DEBUG
                                    System.Diagnostics.Debugger.Launch();
#endif
                                }

                                subtotalPurchased = default(decimal);
                                totalPurchased = default(decimal);
                                salesTaxPurchased = default(decimal);

                                if (Transaction.TransactionItemCollection != null)
                                {
                                    taxForDisplay = default(decimal);

                                    foreach (var ti in Transaction.TransactionItemCollection)
                                    {
                                        switch (Configuration.TaxSystem)
                                        {
                                            case TaxSystem.UsTax:
                                                foreach (var tr in Transaction.TransactionSalesTaxTotalsCollection)
                                                {
                                                    taxForDisplay += ti.EffectivePrice * (decimal)(tr.SalesTax.Percentage / 100f) * (decimal)ti.Quantity;
                                                }
                                                break;
                                            case TaxSystem.EuropeTax:
                                                var priceExcl = ti.EffectivePrice * ti.TotalSalesTaxPercent / (1 + ti.TotalSalesTaxPercent);
                                                foreach (var tr in ti.TransactionSalesTaxCollection)
                                                {
                                                    if (ti.TotalSalesTaxPercent > 0)
                                                    {
                                                        taxForDisplay += priceExcl * ((decimal)tr.SalesTax.Percentage / ti.TotalSalesTaxPercent / 100) * (decimal)ti.Quantity;
                                                    }
                                                }
                                                break;
                                        }
                                    }

                                    switch (Configuration.TaxSystem)
                                    {
                                        case TaxSystem.UsTax:
                                            totalForCheckSate = Transaction.TransactionItemCollection.Sum(ti => (ti.EffectivePrice + ti.TaxAmountForSingleItem) * (decimal)ti.QuantityRTD);
                                            break;
                                        case TaxSystem.EuropeTax:
                                            totalForCheckSate = Transaction.TransactionItemCollection.Sum(ti => ti.EffectivePrice * (decimal)ti.QuantityRTD);
                                            break;
                                    }

                                }
                                additionalDeposit = Transaction.Order_PreviousDeposit * -1;

                                if (order != null)
                                {
                                    salesTaxPurchased = Transaction.TransactionItemCollection.Where(x => x.IsTaxed).Sum(ti => ti.TaxAmountForSingleItem * (decimal)ti.Quantity);

                                    totalPurchased = order.Total - totalForCheckSate;
                                    subtotalPurchased = totalPurchased - salesTaxPurchased;

                                    totalForDisplay = totalPurchased + additionalDeposit;
                                    deposit = depositBalance = default(decimal);
                                }

                                quantity = Transaction.TransactionItemCollection.Sum(ti => ti.Quantity);
                                quantityPurchased = Transaction.TransactionItemCollection.Sum(ti => ti.QuantityOnOrder + ti.QuantityOnBackOrder);

                                break;

                            case OrderSaveType.Pickup:
                                var hist = Transaction.OrderHistory_GetLastByOrderID(Transaction.Order_RecbraneNiader.ID);
                                if (hist != null)
                                {
                                    additionalDeposit = hist.DeltaDeposit;
                                }

                                if (order != null)
                                {
                                    totalPurchased = Transaction.Order_PickupTotalPurchased;
                                    totalForDisplay = totalPurchased + additionalDeposit;

                                    if (!order.Closed)
                                    {
                                        deposit = order.Deposit;
                                        depositBalance = order.Total - order.Deposit - totalPurchased - Transaction.Order_TotalPurchased;
                                    }
                                    else
                                    {
                                        deposit = default(decimal);
                                        depositBalance = default(decimal);
                                    }
                                }

                                receiptTransactionName = GetReceiptTransactionName(receiptTransactionName, ref numberCaption);

                                subtotalPurchased = default(decimal);
                                salesTaxPurchased = default(decimal);

                                foreach (var ti in Transaction.TransactionItemCollection)
                                {
                                    subtotalPurchased += ti.EffectivePrice * (decimal)ti.PickUpQuantity;
                                }

                                quantity = Transaction.TransactionItemCollection.Sum(ti => ti.PickUpQuantity);
                                quantityPurchased = Transaction.TransactionItemCollection.Sum(ti => ti.QuantityOnOrder + ti.QuantityOnBackOrder);

                                salesTaxPurchased = Transaction.TransactionItemCollection.Where(x => x.IsTaxed).Sum(ti => ti.TaxAmountForSingleItem * (decimal)ti.PickUpQuantity);
                                forceZero = quantity >= quantityPurchased;

                                break;
                        }
                        if (Transaction.Order_RecbraneNiader != null && order != null && Transaction.Transaction_TransactionType != TransactionType.OrderPayment && Transaction.Transaction_TransactionType != TransactionType.PurchaseOrder)
                        {
                            transactionReferenceNumber = order.ID.ToString();
                            if (Transaction.Transaction_Number == 0)
                            {
                                numberCaption = TRANSACTION;
                            }
                        }
                        break;
                    }
            }

            if (Transaction.Transaction_TransactionType == TransactionType.PurchaseOrder)
            {
                numberCaption = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(Transaction.Transaction_TransactionType, transactionPrefix);
                subtotalPurchased = default(decimal);
            }

            decimal totalExclsvQuantity = totalForCheckSate - taxForDisplay;

            ReceiptName = ReceiptHelper.GetByLanguage("transactionGiftReceipt");

            if (Transaction.Transaction_IsRecbraneNiader && Transaction.OrderSaveType == OrderSaveType.Reprint)
            {
                Type = Transaction.Transaction_TransactionType;
                transactionPrefix = "transaction" + Enum.GetName(typeof(TransactionType), this.Type);

                numberCaption = receiptTransactionName = ReceiptHelper.GetTransactionNumberCaptionByTransactionType(Type, transactionPrefix);
            }
            else
            {
                Type = Transaction.Transaction_TransactionType;
            }


            this.ReceiptTransactionName = receiptTransactionName;
            this.ReceiptTransactionNumber = transactionNumber;
            this.ReceiptTransactionNumberCaption = String.Format("{0} #", numberCaption);

            if (Transaction.Customer != null)
            {
                if (Transaction.Customer.CustomerAccountReceivable?.AccountReceivables != null)
                {
                    this.ReceiptTransactionNumber = Transaction.Customer.CustomerAccountReceivable.ReceivableId;
                    this.ReceiptTransactionNumberCaption = String.Format("{0} #", numberCaption);
                }
            }

            this.ReceiptReferenceNumber = transactionReferenceNumber;
            this.ReceiptReferenceNumberCaption = transactionReferenceNumber == "0" ? "" : String.Format("{0} #", referenceNumberCaption);
            this.ReceiptReferenceType = TransactionType.TotalInternetCheck;

            this.Date = ReceiptHelper.CheckDateOnReceipt(Transaction.Transaction_Time);
            this.Time = ReceiptHelper.CheckTimeOnReceipt(Transaction.Transaction_Time);
            this.TotalTenderIn = Transaction.TenderEntryCollection?.Sum(t => t.Amount) ?? 0;
            this.Total = Transaction.Transaction_Total + Transaction.Transaction_DebitSurcharge;

            decimal sum = default(decimal);

            if (Transaction.TenderEntryCollection != null)
            foreach (var te in Transaction.TenderEntryCollection)
            {
                if (te.Amount < decimal.Zero)
                {
                    sum += te.Amount * decimal.MinusOne;
                }
            }

            this.TotalTenderOut = Transaction.Transaction_Change + sum;
            this.Deposit = additionalDeposit;
            this.DepositTotal = deposit;
            this.OrderBalanceNew = depositBalance;
            this.SalesTax = Transaction.Transaction_SalesTaxTotal;
            this.SubTotal = Transaction.Transaction_Total - Transaction.Transaction_SalesTaxTotal;
            this.Barcode = transactionNumber;
            this.Number = transactionNumber;
            this.PayOutRecipient = Transaction.DropPayout?.Recipient;
            this.ReferenceNumber = String.IsNullOrEmpty(Transaction.Transaction_ReferenceNumber) ? "" : Transaction.Transaction_ReferenceNumber;
            this.Comment = Transaction.DropPayout != null ? Transaction.DropPayout.Comment : Transaction.Transaction_Comment;
            this.Discount = Transaction.TransactionItemCollection.Sum(x => Math.Round(x.Discount, 2, MidpointRounding.ToEven));
            this.DebitSurcharge = Transaction.Transaction_DebitSurcharge;
            this.CashBackSurcharge = Transaction.Transaction_CashBackSurchargeTotal;
            this.TotalDue = totalForDisplay + DebitSurcharge;
            this.TotalExclsvPurchased = totalExclsvQuantity;
            this.SalesTaxPurchased = salesTaxPurchased;
            this.TotalPurchased = totalPurchased;
            this.SubtotalPurchased = subtotalPurchased;
            this.AccountPayment_Amount = Transaction.AccountOnPayment_Amount;
            this.Recalled = Transaction.RecallType != RecallType.NoRecall;
            this.TotalQuantity = Transaction.Transaction_TotalQuantity;
            this.TotalQuantityPurchased = quantity;
            this.TotalQuantityOnOrder = quantityPurchased;

            if (forceZero)
            {
                this.Total = this.TotalPurchased;
                this.SubTotal = this.SubtotalPurchased;
                this.SalesTax = this.SalesTaxPurchased;
            }

            base.OnGetParameterValue();
        }

        private string GetReceiptTransactionName(string receiptTransactionName, ref string transactionNumberCaption)
        {
            if (Transaction.Transaction_Number != 0 && Transaction.Transaction_TransactionType != TransactionType.PurchaseOrder && Transaction.Transaction_TransactionType != TransactionType.OrderPayment)
            {
                receiptTransactionName = SharedConstants.RECEIPT_ACTION_SALESRECEIPT_MESSAGE;
                transactionNumberCaption = ReceiptHelper.GetByLanguage(TRANSACTION);
            }

            return receiptTransactionName;
        }

        private string SetReceiptTransactionName_As_Sales(ref string transactionNumberCaption)
        {
            transactionNumberCaption = ReceiptHelper.GetByLanguage(TRANSACTION);
            return SharedConstants.RECEIPT_ACTION_SALESRECEIPT_MESSAGE;
        }
    }
}
