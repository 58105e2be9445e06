/*
 * Finishes a sale or an account payment, and starts recalled work on the transaction model.
 * Receipt text is saved to the journal for the non-thermal and email scopes, then sent to the
 * matching print device. After posting, the cashier is cleared when configuration forces a logon
 * for each sale, the receipt print service session is cleared, and any active cashier override is
 * ended. Each recall entry point resets transaction properties, attaches the recalled customer,
 * sets a recall type and then calls a recall routine. Recalling an order can instead branch into
 * copying items from an expired order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel
    {
        private void PrintAndSaveReceipt()
        {
            // When the journal returns empty or whitespace text, the printer overload without
            // content is used; otherwise the saved text is passed on. The email receipt below
            // follows the same pattern.
            string customerReceiptContent = Journal_Save((int)ReceiptScope.CustomerReceipt, (int)ReceiptType.NonThermal);
            if (string.IsNullOrWhiteSpace(customerReceiptContent))
            {
                PrintReceiptByPrinter((short)PrintDeviceType.NonThermalPrinter);
            }
            else
            {
                PrintReceiptByPrinter((short)PrintDeviceType.NonThermalPrinter, customerReceiptContent);
            }
            customerReceiptContent = Journal_Save((int)ReceiptScope.CustomerReceipt, (int)ReceiptType.Email);

            if (string.IsNullOrWhiteSpace(customerReceiptContent))
            {
                PrintReceiptByPrinter((short)PrintDeviceType.EmailPrinter);
            }
            else
            {
                PrintReceiptByPrinter((short)PrintDeviceType.EmailPrinter, customerReceiptContent);
            }
        }

        private void FinalizeProcess_TransactionPost()
        {
            // Only Configuration is null-checked; ConfigurationOptions is read directly.
            if (Configuration != null && Configuration.ConfigurationOptions.POS_ForceLogonEachSale)
            {
                Cashier = null;
            }
            // The Completed event is raised while the receipt session and any cashier override are
            // still in place, since both are cleared after it.
            OnTransactionEvent_Completed();
            var receiptService =
                (IReceiptPrintService) serviceProvider.GetService(typeof(IReceiptPrintService));
            receiptService.ClearSession();
            CashierOverrideLogOff();
        }

        /// <summary>
        /// Does the same cleanup as the sale post, but raises no Completed event.
        /// </summary>
        private void FinalizeProcess_AccountPaymentPost()
        {
            if (Configuration != null && Configuration.ConfigurationOptions.POS_ForceLogonEachSale)
            {
                Cashier = null;
            }
            var receiptService =
                (IReceiptPrintService) serviceProvider.GetService(typeof(IReceiptPrintService));
            receiptService.ClearSession();
            CashierOverrideLogOff();
        }

        private void CashierOverrideLogOff()
        {
            // All three conditions must hold; otherwise IsCashierOverride keeps its current value.
            if (IsCashierOverride && Security != null && Security.PreviousCashier !=null)
            {
                Security.Security_CashierOverride_LogOff();
                IsCashierOverride = false;
            }
        }

        public void Transaction_SelectTransactionOnRecallFromHold(IPurchaseHistory selectedRecallTransaction)
        {
            if (selectedRecallTransaction != null)
            {
                // The reset runs first, so the customer and recall settings applied afterwards
                // land on fresh state.
                ResetTransactionProperties(true);
                if (selectedRecallTransaction.Customer != null)
                {
                    Customer_AddForRecalling(selectedRecallTransaction.Customer,false,selectedRecallTransaction.ShipToID);
                }
                Transaction_RecallFromHold(selectedRecallTransaction.TransactionNumber,selectedRecallTransaction.Comment);
            }
        }

        public void Transaction_SelectTransactionOnRecallForReturn(IPurchaseHistory selectedRecallTransaction)
        {
            if (selectedRecallTransaction != null)
            {
                ResetTransactionProperties(true);
                if (selectedRecallTransaction.Customer != null)
                {
                    Customer_AddForRecalling(selectedRecallTransaction.Customer, false, selectedRecallTransaction.ShipToID);
                }
                // Both return and void recalls set Transaction_IsReturn; only RecallType tells
                // them apart.
                RecallType = RecallType.ForReturn;
                Transaction_IsReturn = true;
                Transaction_RecallForReturnOrVoid(selectedRecallTransaction.TransactionNumber);
            }
        }

        public void Transaction_SelectTransactionOnRecallForVoid(IPurchaseHistory selectedRecallTransaction)
        {
            // Without a registered IConfiguration, the void recall does nothing at all.
            if (selectedRecallTransaction != null && serviceProvider.IsRegistered(typeof(IConfiguration)))
            {
                ResetTransactionProperties(true);
                if (selectedRecallTransaction.Customer != null)
                {
                    Customer_AddForRecalling(selectedRecallTransaction.Customer, false, selectedRecallTransaction.ShipToID);
                }
                RecallType = RecallType.ForVoid;
                Transaction_IsReturn = true;
                Transaction_RecallForReturnOrVoid(selectedRecallTransaction.TransactionNumber);
            }
        }

        public void Order_SelectOrderOnRecallForTransactionType(IOrder selectedRecallOrder, TransactionType transactionType)
        {
            if (selectedRecallOrder != null)
            {
                ResetTransactionProperties(true);
                // Unlike the purchase-history recalls, the customer is added by CustomerID with no
                // null check.
                Customer_AddForRecalling(selectedRecallOrder.CustomerID, false, selectedRecallOrder.ShipToID);
                // If the conversion is rejected, the method returns with properties already reset
                // and the customer already attached.
                if (!Transaction_CheckTransactionTypeConversion(transactionType))
                {
                    return;
                }
                if (Transaction_ChangeTransactionType(transactionType))
                {
                    // The expiry check is skipped when the due date equals the order's creation
                    // date; for example, an order due on the day it was made is never treated as
                    // expired here.
                    if (selectedRecallOrder.Time.Date != selectedRecallOrder.ExpirationOrDueDate)
                    {
                        // A due date at or before now counts as expired. If the dialog returns
                        // true, the order is recalled as expired, its items are copied and a new
                        // order is flagged, and the normal order recall is skipped.
                        if (selectedRecallOrder.ExpirationOrDueDate <= DateTime.Now)
                        {
                            if (OnOrderEvent_InvokeExpiredOrderDialog(selectedRecallOrder, transactionType))
                            {
                                RecallType = RecallType.Expired;
                                Transaction_CopyItemsForExpiredOrder(selectedRecallOrder.ID);
                                Order_CreateNewOrderFromExpiredOne = true;
                                return;
                            }
                        }
                    }
                    // This is reached when the order is not expired or the dialog returned false,
                    // and the transaction type is applied a second time.
                    RecallType = RecallType.ForOrder;
                    Transaction_ChangeTransactionType(transactionType);
                    Transaction_IsRecbraneNiader = true;
                    Transaction_RecallForOrder(selectedRecallOrder.ID);
                    // Listeners are notified only after the order has been recalled.
                    OnOrderEvent_RecallSelected(selectedRecallOrder, transactionType);
                }
            }
        }

        private void StopWatch_Log(Stopwatch stopWatch, List<string> stopLogs, string sectionName)
        {
        }

        private void StopWatch_WriteLog(Stopwatch stopWatch, List<string> stopLogs)
        {
        }
    }
}
