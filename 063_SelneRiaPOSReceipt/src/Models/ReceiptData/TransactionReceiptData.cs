/*
 * Builds the receipt parameters for the transaction currently in progress. OnBuildParameter runs
 * the base build and then a fixed sequence of virtual Add*Parameter hooks. Each hook adds one
 * named value or collection, such as store, transaction, entries, tenders, customer, cashier,
 * register, receipt, session messages, shipping and sales taxes. Subclasses replace individual
 * hooks to draw the same parameters from other sources. Several defaults here are empty
 * collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Framework.Managers;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Receipt.Models.ReceiptData.Parameter;
using Cashier = SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Cashier;
using Entry = SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Entry;
using Register = SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Register;
using Shipping = SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Shipping;
using Store = SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Store;
using Tender = SelneRia.POS.Receipt.Models.ReceiptData.Parameter.Tender;

namespace SelneRia.POS.Receipt.Models.ReceiptData
{
    internal class TransactionReceiptData : ReceiptDataBase
    {
        #region Propeties

        protected bool IsGift => isGift;

        protected bool PrintDuplicate => printDuplicate;

        /// <summary>
        /// Both flags are fixed at construction and exposed to subclasses through the properties
        /// above.
        /// </summary>
        private readonly bool isGift;

        private readonly bool printDuplicate;

        #endregion

        #region Constructor

        public TransactionReceiptData(bool isGift)
            : this(isGift, false)
        {

        }

        public TransactionReceiptData(bool isGift, bool printDuplicate)
        {
            // TransactionType is captured from the live transaction when the object is created,
            // before any build.
            this.TransactionType = Transaction.Transaction_TransactionType;
            this.isGift = isGift;
            this.printDuplicate = printDuplicate;
        }

        #endregion

        override protected void OnBuildParameter()
        {
            // The base parameters are added first. The hooks then run in this order, so later
            // hooks can read values added by earlier ones.
            base.OnBuildParameter();

            AddStoreParameter();
            AddTransactionParameter();
            AddEntriesParameter();
            AddTenderParameter();
            AddCustomerParameter();
            AddCashierParameter();
            AddRegisterParameter();
            AddReceiptParameter();
            AddCustomSessionParameter();
            AddShippingParameter();
            AddSalesTaxParameter();
        }



        protected virtual void AddStoreParameter()
        {
            Store store = new Store();
            store.Build();
            // Added through the overload that takes no parameter name.
            AddParameter(store);
        }

        protected virtual void AddEntriesParameter()
        {
            var entries = new List<Framework.Models.ReceiptData.Parameter.IParameter>();

            AddParameter("Entry", entries);
        }

        protected virtual void AddTransactionParameter()
        {
            ReceiptTransaction transaction = new ReceiptTransaction();
            transaction.Build();

            AddParameter("Transaction", transaction);
        }

        protected virtual void AddTenderParameter()
        {
            var collection = new List<Tender>();
            AddParameter("Tender", collection);
        }

        protected virtual void AddCustomerParameter()
        {
            var customer = new Customer(Transaction.Customer);
            customer.Build();

            AddParameter("Customer", customer);

            // Read from InternalVariables only after Customer has been added.
            AddParameter("AccountReceivable", InternalVariables["customer.accountreceivable"]);
        }

        protected virtual void AddCashierParameter()
        {
            var cashier = new Cashier(Transaction.Cashier);
            cashier.Build();

            AddParameter("Cashier", cashier);
        }

        protected virtual void AddRegisterParameter()
        {
            // The register number comes from the receipt printer manager's configuration, not from
            // the transaction.
            var register = new Register(ReceiptPrinterManager.Instance.Configuration.Register.Number);

            AddParameter("Register", register);
        }

        protected virtual void AddReceiptParameter()
        {
            var receipt = new Parameter.Receipt()
            {
                TaxSystem = Configuration.TaxSystem
            };

            AddParameter("Receipt", receipt);
        }

        /// <summary>
        /// Adds Session.Variable0 through Session.VariableN, where N is the largest message key but
        /// never below 10. Missing keys get an empty string. For example, keys {2, 15} produce
        /// Variable0 to Variable15, and only 2 and 15 have text. Negative keys are never emitted.
        /// </summary>
        protected virtual void AddCustomSessionParameter()
        {
            int maxSesstionMessages = 0;
            if (Transaction.CustomReceiptMessages != null &&
                     Transaction.CustomReceiptMessages.Count > 0)
            {
                maxSesstionMessages = Math.Max(Transaction.CustomReceiptMessages.Max(o => o.Key), 10);
            }
            else
            {
                maxSesstionMessages = 10;
            }

            for (int i = 0; i <= maxSesstionMessages; i++)
            {
                string message = string.Empty;
                if (Transaction.CustomReceiptMessages != null &&
                    Transaction.CustomReceiptMessages.ContainsKey(i))
                {
                    message = Transaction.CustomReceiptMessages[i];
                }
                AddParameter(string.Format("Session.Variable{0}", i), message);
            }

            maxSesstionMessages = 0;
            if (Transaction.CustomReceiptData != null &&
                    Transaction.CustomReceiptData.Count > 0)
            {
                maxSesstionMessages = Math.Max(Transaction.CustomReceiptData.Max(o => o.Key), 10);
            }
            else
            {
                maxSesstionMessages = 10;
            }

            for (int i = 0; i <= maxSesstionMessages; i++)
            {
                // CustomData follows the same numbering rule. Slots without data get an empty list
                // of strings rather than null.
                IList message = null;
                if (Transaction.CustomReceiptData != null &&
                    Transaction.CustomReceiptData.ContainsKey(i))
                {
                    message = Transaction.CustomReceiptData[i];
                }
                else
                {
                    message = new List<string>();
                }

                AddParameter(string.Format("Session.CustomData{0}", i), message);
            }
        }


        protected virtual void AddSalesTaxParameter()
        {
            var collection = new List<SalesTaxes>();

            // A cancelled recalled work order keeps its tax lines but prints every total as 0.
            var isCancelWorkOrder = (Transaction.RecallType == RecallType.WorkOrder &&
                                    Transaction.OrderSaveType == OrderSaveType.Cancel);

            if (Transaction.TransactionSalesTaxTotalsCollection != null)
            {
                collection = Transaction.TransactionSalesTaxTotalsCollection.Select(taxTotal => new SalesTaxes
                {
                    ID = taxTotal.SalesTax.ID,
                    Description = taxTotal.SalesTax.Description,
                    Total = isCancelWorkOrder ? 0 : taxTotal.Amount,
                    IsTransactionMember = true,
                    ShowOnReceipt = taxTotal.OnReceipt
                }).ToList();

                // Check in recall/recreate used for work orders, store front orders and quotes
                if (Transaction.Order_RecbraneNiader != null)
                {
                    var taxesRTD = Transaction.Transaction_CalculateSalesTaxForRTD();
                    if (taxesRTD != null && taxesRTD.Any())
                    {
                        foreach (var transactionSalesTaxRTD in taxesRTD)
                        {
                            var existingSalesTax =
                                collection.FirstOrDefault(x => x.ID == transactionSalesTaxRTD.SalesTax.ID);
                            if (existingSalesTax != null)
                            {
                                // Taxes calculated for RTD are subtracted from matching IDs. For
                                // example, 5.00 minus 2.00 prints 3.00. RTD taxes with no matching
                                // line are ignored.
                                existingSalesTax.Total -= transactionSalesTaxRTD.Amount;
                            }
                        }
                    }
                }
            }

            // The collection stays empty when the transaction has no sales tax totals.
            AddParameter("Transaction.SalesTaxes", collection);
            AddParameter("SalesTaxes", InternalVariables["transaction.salestaxes"]);
        }

        protected virtual void AddShippingParameter()
        {
            // The default shipping parameter always has Charge set to false.
            AddParameter("Shipping", new Shipping() { Charge = false });
        }
    }
}
