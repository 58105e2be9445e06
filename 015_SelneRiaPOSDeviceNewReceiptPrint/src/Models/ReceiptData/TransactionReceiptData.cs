/*
 * Assembles the parameter set for a transaction receipt from the shared Transaction, Configuration
 * and InternalVariables. OnBuildParameter adds the base parameters first, then calls Add methods
 * in a fixed order; those defined here are virtual, so a subclass can replace one section without
 * touching the others. Several sections call Build on their parameter before AddParameter
 * registers it under a name. The gift flag reaches each line entry, while the duplicate flag is
 * only exposed to subclasses through PrintDuplicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Contracts.Models;
using TransactionViewSource = SelneRia.POS.Core.Shared.TransactionViewSource;
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData
{
    public class TransactionReceiptData : ReceiptDataBase
    {
        private readonly bool isGift;

        private readonly bool printDuplicate;

        /// <summary>
        /// Treats the receipt as not a duplicate.
        /// </summary>
        public TransactionReceiptData(bool isGift)
            : this(isGift, false)
        {

        }

        public TransactionReceiptData(bool isGift, bool printDuplicate)
        {
            // Called before the flags are set and reads Transaction, so Transaction must already
            // be usable while the object is being constructed.
            this.TransactionType = this.GetRealTransactionType();
            this.isGift = isGift;
            this.printDuplicate = printDuplicate;
        }

        protected bool IsGift
        {
            get { return this.isGift; }
        }

        protected bool PrintDuplicate
        {
            get { return this.printDuplicate; }
        }

        protected override void OnBuildParameter()
        {
            base.OnBuildParameter();

            this.AddStoreParameter();
            this.AddEntriesParameter();
            this.AddTransactionParameter();
            this.AddTenderParameter();
            this.AddCustomerParameter();
            this.AddCashierParameter();
            this.AddRegisterParameter();
            this.AddReceiptParameter();
            this.AddCustomSessionParameter();
            this.AddShippingParameter();
            this.AddSalesTaxParameter();
        }

        protected virtual void AddStoreParameter()
        {
            var store = new Parameter.Store();
            store.Build();
            this.AddParameter(store);
        }

        protected virtual void AddEntriesParameter()
        {
            // Collects one entry per printable line; the list is registered under "Entry" even
            // when empty.
            List<Framework.Models.ReceiptData.Parameter.IParameter> items = new List<Framework.Models.ReceiptData.Parameter.IParameter>();
            // Walks the transaction's items through its default collection view rather than the
            // raw collection.
            foreach (ITransactionItem item in TransactionViewSource.TransactionItemCollectionView.GetDefaultView(Transaction.TransactionItemCollection))
            {
                if (item.Item != null)
                {
                    // A line prints only if it has an item and that item is either an APN
                    // relationship or has a lookup code.
                    if (item.Item.ItemType == SelneRia.POS.Core.Shared.Enumerations.ItemType.ApnRelationship || !string.IsNullOrEmpty(item.Item.ItemLookupCode))
                    {
                        // A food stamp item with a positive exempt percent and EBT use gets a
                        // label prefixed to its description only while its entry is built; the
                        // saved description is then restored so the transaction item itself is
                        // left unchanged.
                        var originalDescription = item.Description;
                        if (item.IsFoodStampItem && item.FoodStampTaxExcemptPercent > 0 && item.IsUsedEBT)
                            item.Description = "(Exempted Taxes Food Item) " + item.Description;
                        Parameter.Entry entry = new Parameter.Transaction.TransactionEntry(item, this.IsGift);
                        entry.Build();
                        item.Description = originalDescription;
                        items.Add(entry);
                    }
                }
            }            

            this.AddParameter("Entry", items);
        }

        protected virtual void AddTransactionParameter()
        {
            var transaction = new Parameter.ReceiptTransaction();
            transaction.Build();
            this.AddParameter("Transaction", transaction);
        }

        protected virtual void AddTenderParameter()
        {
            List<Parameter.Tender> tenders = new List<Parameter.Tender>();
            // A change line is added first only when there is a tender collection, change is zero
            // or more, no tender entry carries a drop or payout ID, and a default tender exists;
            // an empty collection passes the drop or payout test.
            if (Transaction.TenderEntryCollection != null && Transaction.Transaction_Change >= 0 && Transaction.TenderEntryCollection.All(a => a.DropPayoutID == 0))
            {
                var tender = Transaction.Tender_GetDefaultTender();
                if (tender != null)
                {
                    // With change of 5.00, AmountOut here is -5.00, so the printed AmountOut and
                    // AmountOutlocal are both 5.00 and AmountIn is 0.
                    decimal AmountOut = (-Transaction.Transaction_Change);
                    var innerTender = new Parameter.Tender
                    {
                        AmountOut = AmountOut >= 0 ? 0 : -AmountOut,
                        AmountOutlocal = AmountOut >= 0 ? 0 : -AmountOut,
                        Descriptor_Description = tender.Description,
                        AmountInRounding = 0,
                        AmountOutRounding = 0,
                        IsBalance = false,
                    };
                    if (AmountOut > 0)
                    {
                        innerTender.AmountIn = 0;
                        innerTender.AmountInlocal = AmountOut;
                    }
                    else
                    {
                        innerTender.AmountIn = 0;
                    }
                    // The exchange rate stays 0 unless the default tender has a currency with a
                    // rate. The N format prints it with grouping and two decimals, so 0 prints as
                    // 0.00 in a culture using a period.
                    double rate = 0;
                    if (tender.Currency != null)
                    {
                        if (tender.Currency.ExchangeRate.HasValue)
                            rate = tender.Currency.ExchangeRate.Value;
                    }

                    innerTender.Descriptor = new Parameter.TenderDescriptor
                                                 {
                                                    RequireSig = tender.SignatureRequired,
                                                    TenderType = tender.AdditionalDetailType,
                                                    Description = tender.Description,
                                                    ExchangeRate = string.Format("{0:N}",rate)
                                                 };

                    // When change is not returned in local currency, the change line takes the
                    // default tender's culture.
                    if (Configuration.ConfigurationOptions.POS_ReturnLocalCurrency == false) // exchange back fx
                    {
                        var fxTender = Transaction.Tender_GetDefaultTender();
                        if (fxTender != null)
                        {
                            innerTender.ChangeCulture = fxTender.TenderCulture;
                        }
                    }

                    tenders.Add(innerTender);
                }
            }
            // Each non-zero tender entry adds its own built line after the change line;
            // zero-amount entries are skipped.
            if (Transaction.TenderEntryCollection != null)
            foreach (var item in Transaction.TenderEntryCollection)
            {
                if (item.Amount != 0)
                {
                    var t = new Parameter.Tender(item);
                    t.Build();
                    // #99557 for EBT Cash Back show the negative
                    if (item.Amount < 0)
                    {
                        // A negative entry, such as EBT cash back of -20.00, prints as an outgoing
                        // amount of 20.00, using the foreign amount when the tender is foreign.
                        t.AmountOut = item.Tender.IsForeign ? -item.AmountForeign : -item.Amount;
                        t.AmountOutlocal = item.Tender.IsForeign ? -item.AmountForeign : -item.Amount;
                    }

                    tenders.Add(t);
                }
            }
            this.AddParameter("Tender", tenders);
        }

        protected virtual void AddCustomerParameter()
        {
            var customer = new Parameter.Customer(Transaction.Customer);
            customer.Build();
            this.AddParameter("Customer", customer);
            // The account receivable value is taken from InternalVariables rather than built here.
            this.AddParameter("AccountReceivable", this.InternalVariables["customer.accountreceivable"]);
        }

        protected virtual void AddCashierParameter()
        {
            var cashier = new Parameter.Cashier(Transaction.Cashier);
            cashier.Build();
            this.AddParameter("Cashier", cashier);
        }

        protected virtual void AddRegisterParameter()
        {
            // Only the register number from configuration is passed.
            var register = new Parameter.Register(Transaction.Configuration.Register.Number);
            this.AddParameter("Register", register);
        }

        protected virtual void AddReceiptParameter()
        {
            var receipt = new Parameter.Receipt
            {
                TaxSystem = this.Configuration.TaxSystem
            };
            this.AddParameter("Receipt", receipt);
        }

        protected virtual void AddSalesTaxParameter()
        {
            List<Parameter.SalesTaxes> salesTaxes = new List<Parameter.SalesTaxes>();
            // Cancelling a recalled work order prints every tax total as 0.
            var isCancelWorkOrder = (Transaction.RecallType == Core.Shared.Enumerations.RecallType.WorkOrder &&
                                     this.Transaction.OrderSaveType == Core.Shared.Enumerations.OrderSaveType.Cancel);
            // With no tax totals collection, an empty list is registered.
            if (Transaction.TransactionSalesTaxTotalsCollection != null)
            {
                salesTaxes = Transaction.TransactionSalesTaxTotalsCollection.Select(taxTotal => new Parameter.SalesTaxes
                                                        {
                                                            ID = taxTotal.SalesTax.ID,
                                                            Description = taxTotal.SalesTax.Description,                                                  
                                                            Total = isCancelWorkOrder ? 0: taxTotal.Amount,
                                                            IsTransactionMember = true,
                                                            ShowOnReceipt = taxTotal.OnReceipt
                                                        }).ToList();

                // When Order_RecbraneNiader is set, amounts from
                // Transaction_CalculateSalesTaxForRTD are subtracted from the matching tax lines
                // by ID. An amount of 3.00 against a total of 8.00 leaves 5.00, and IDs with no
                // matching line are ignored.
                if (this.Transaction.Order_RecbraneNiader != null)
                {
                    var customerRTDTax = this.Transaction.Transaction_CalculateSalesTaxForRTD();
                    if (customerRTDTax != null && customerRTDTax.Any())
                    {
                        foreach (var transactionSalesTaxRTD in customerRTDTax)
                        {
                            Parameter.SalesTaxes salesTax = salesTaxes.FirstOrDefault(x =>
                                                                                     x.ID ==
                                                                                     transactionSalesTaxRTD.SalesTax.ID);
                            if (salesTax != null)
                            {
                                salesTax.Total -= transactionSalesTaxRTD.Amount;
                            }
                        }
                    }
                }

                // #99115 for Pickup $0 sales tax shows on the PickUp Receipt
                if (Transaction.RecallType == Core.Shared.Enumerations.RecallType.WorkOrder && Transaction.OrderSaveType == Core.Shared.Enumerations.OrderSaveType.PickUp)
                {
                    // For a work order pickup, the totals computed above are discarded and rebuilt
                    // from the items marked for pickup only.
                    salesTaxes.Clear();
                    foreach (var item in Transaction.TransactionItemCollection.Where(x => x.IsPickUp))
                    {
                        if (item.ItemSalesTaxCollection != null && item.ItemSalesTaxCollection.Count > 0)
                        {
                            foreach (var salesTax in item.ItemSalesTaxCollection)
                            {
                                // Item taxes are summed per tax ID; two pickup items each taxed
                                // 0.50 under the same ID give one line of 1.00, and the first
                                // occurrence supplies the description and receipt visibility.
                                Parameter.SalesTaxes taxesSales = salesTaxes.FirstOrDefault(x => x.ID == salesTax.SalesTax.ID);
                                if (taxesSales != null)
                                {
                                    taxesSales.Total += salesTax.Amount;
                                }
                                else
                                {
                                    taxesSales = new Parameter.SalesTaxes
                                    {
                                        ID = salesTax.SalesTax.ID,
                                        Description = salesTax.SalesTax.Description,
                                        Total = salesTax.Amount,
                                        IsTransactionMember = true,
                                        ShowOnReceipt = salesTax.OnReceipt
                                    };
                                    salesTaxes.Add(taxesSales);
                                }
                            }
                        }
                    }
                }
            }

            // The computed list and the precomputed internal value are registered under separate
            // names.
            this.AddParameter("Transaction.SalesTaxes", salesTaxes);
            this.AddParameter("SalesTaxes", this.InternalVariables["transaction.salestaxes"]);
        }

        protected virtual void AddShippingParameter()
        {
            // Shipping is always added with Charge false.
            var shipping = new Parameter.Shipping()
                               {
                                   Charge = false
                               };
            this.AddParameter("Shipping", shipping);
        }

        protected virtual Core.Shared.Enumerations.TransactionType GetRealTransactionType()
        {
            // Void is reported directly; other types come from the transaction's own type.
            if (Transaction.Transaction_TransactionType == Core.Shared.Enumerations.TransactionType.Void)
                return Core.Shared.Enumerations.TransactionType.Void;
            if (Transaction.Transaction_IsRecbraneNiader && Transaction.OrderSaveType != Core.Shared.Enumerations.OrderSaveType.Save)
            {
                return Transaction.Transaction_TransactionType;
            }
            return Transaction.Transaction_TransactionType;
        }


    }
}
