/*
 * Adds to the transaction model the events that UI states subscribe to, and the On... methods that
 * raise them for discount checks, drawer dialogs, tender and sequential tender steps, reason code
 * dialogs and sales rep changes. It also holds AR account saving, daily sales totals and order
 * cancellation. Most raisers do nothing, or return false, when no handler is attached, and the
 * cancelable ones pass back the result of RaiseCancelableEvent. Several raisers catch handler
 * exceptions, log them and store the message in TransactionViewModel.LastCommandErrorMessage.
 * Daily sales rows are built by DailySales_Init or its offline variant through DailySales_Create,
 * then DailySales_Post or DailySales_PostAsync adjusts them in DailySales_PostProcess before
 * saving them through DailySalesFactory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SelneRia.POS.Contracts;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Models.Transaction.TransactionEvents;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Satýþ, iade ve RWO için ilgili model classýdýr.
    /// </summary>
    public partial class TransactionModel : BaseModel, ITransaction
    {
        /// <summary>
        /// Ýlgili ürüne indirim uygulanabilir mi bilgi olarak içerisindeki delegasyon metotlarý üzerinden alýnýr.
        /// <remarks>ManualDiscountState DiscountEvent_CheckManuallyDiscount eventini üzerinden yönetilir.</remarks>
        /// </summary>
        public event DiscountEventCheckManuallyDiscountHandler DiscountEvent_CheckManuallyDiscount;

        /* NoSaleState */
        /// <summary>
        /// Çekmece inputları için kayýt tipi olarak çekmece açýlmasý gerektiðini ilgili event ile load eder.
        /// </summary>
        public event DrawerEventInvokeDropDialogHandler DrawerEvent_InvokeDropDialog;
        /// <summary>
        /// Çekmece inputları için kayýt tipi olarak çekmece açýlmasý gerektiðini ilgili event ile load eder.
        /// </summary>
        public event DrawerEventInvokePayoutDialogHandler DrawerEvent_InvokePayoutDialog;


        /* TenderState */
        /// <summary>
        /// Aksi bir durum olmadýðý sürece her açýlýþ da tetiklenir. 
        /// </summary>
        public event TenderEventInvokedHandler TenderEvent_Invoked;
        /// <summary>
        /// Raised by OnTenderEvent_Cancelled with no arguments; nothing happens if no handler is
        /// attached.
        /// </summary>
        public event TenderEventCancelledHandler TenderEvent_Cancelled;
        /// <summary>
        /// Raised by OnTenderEvent_Completed with the finished tender entry as sender and an empty
        /// EventArgs.
        /// </summary>
        public event TenderEventCompletedHandler TenderEvent_Completed;
        /// <summary>
        /// Tender miktarý arttýðýnda al olur
        /// </summary>
        public event TenderEventAmountChangedHandler TenderEvent_AmountChanged;
        /// <summary>
        /// Raised by OnTenderEvent_InsufficientAmountOccurred with no arguments.
        /// </summary>
        public event TenderEventInsufficientAmountOccurred TenderEvent_InsufficientAmountOccurred;
        /// <summary>
        /// Aksi bir durum olmadýðý sürece her açýlýþ da tetiklenir
        /// </summary>
        public event TenderEventInvokeDialogHandler TenderEvent_InvokeDialog;
        /// <summary>
        /// Raised by OnTenderEvent_Begin with no arguments.
        /// </summary>
        public event TenderEventBeginHandler TenderEvent_Begin;

        /// <summary>
        /// Bir tuþ ile aktif edilen ve suntum alýnýnca devreye girecek kýsým. Show print checkbox eventi içerisinde çaðýrýlýr. 
        /// Suntum alýnmayan durmlarda bu event devreye girmez.
        /// </summary>
        public event CancelEventHandler TenderEvent_After;
        /// <summary>
        /// Bir tuþ (BtnOk, BtnCash, BtnCharge) ile aktif edilen ve item event meydana geldiðinde devreye girecek kýsým. TenderStateBase->OnOkExecuted üzerinde çaðýrýlýr.
        /// </summary>
        public event CancelEventHandler TenderEvent_Before;

        /// <summary>
        /// Raised by OnTenderEvent_ActiveTenderChanged with the newly selected tender entry, which
        /// may be whatever the caller passes, including null.
        /// </summary>
        public event TenderEventActiveTenderChangedHandler TenderEvent_ActiveTenderChanged;
        /// <summary>
        /// Raised by OnTenderEvent_ZeroTotalOccurred with no arguments.
        /// </summary>
        public event TenderEventZeroTotalOccurred TenderEvent_ZeroTotalOccurred;

        /* SequentialTenderEventArgs */
        public event SequentialTenderEventInvokeDialogHandler SequentialTenderEvent_InvokeDialog;
        /// <summary>
        /// Raised by OnSequentialTenderEvent_PayCancelled with the tender whose payment was
        /// cancelled.
        /// </summary>
        public event SequentialTenderEventPayCancelledHandler SequentialTenderEvent_PayCancelled;
        /// <summary>
        /// Cancelable: OnSequentialTenderEvent_BeforePay returns the RaiseCancelableEvent result
        /// for the tender and the amount about to be paid.
        /// </summary>
        public event SequentialTenderEventBeforePayHandler SequentialTenderEvent_BeforePay;
        /// <summary>
        /// Raised by OnSequentialTenderEvent_AfterPay with the tender and the amount paid; handler
        /// exceptions are logged and not rethrown.
        /// </summary>
        public event SequentialTenderEventAfterPayHandler SequentialTenderEvent_AfterPay;
        /// <summary>
        /// Raised by OnSequentialTenderdEvent_VoidCancelled (note the spelling of that method) with
        /// the tender whose void was cancelled.
        /// </summary>
        public event SequentialTenderEventVoidCancelledHandler SequentialTenderEvent_VoidCancelled;
        /// <summary>
        /// Cancelable: OnSequentialTenderEvent_BeforeVoid returns the RaiseCancelableEvent result
        /// for the tender and the amount about to be voided.
        /// </summary>
        public event SequentialTenderEventBeforeVoidHandler SequentialTenderEvent_BeforeVoid;
        /// <summary>
        /// Raised by OnSequentialTenderEvent_AfterVoid with the tender and the voided amount;
        /// handler exceptions are logged and not rethrown.
        /// </summary>
        public event SequentialTenderEventAfterVoidHandler SequentialTenderEvent_AfterVoid;
        /// <summary>
        /// Cancelable with no arguments besides the CancelEventArgs;
        /// OnSequentialTenderEvent_ForceCancel returns false when nobody subscribes.
        /// </summary>
        public event SequentialTenderEventForceCancelHandler SequentialTenderEvent_ForceCancel;

        /* ReasonCodeState */
        
        
        /// <summary>
        /// Artýrma deðiþikliði gibi iþlemlerde geri dönüþ olarak artýrmaya sebep kodu ilgili event ile tetiklenir.
        /// <remarks>ReasonCodeStateBeasW->FillDataFromViewModel üzerinden farklý bir event ile kullanýlýr.</remarks>
        /// </summary>
        public event ReasonCodeEventInvokeReasonCodeDialogHandler ReasonCodeEvent_InvokeReasonCodeDialog;
        
        /// <summary>
        /// Ýndirime sebep kodu ilgili event ile tetiklenir.
        /// </summary>
        public event ReasonCodeEventInvokeDiscountReasonCodeDialogHandler ReasonCodeEvent_InvokeDiscountReasonCodeDialog;
        
        /// <summary>
        /// Fiyat Deðiþikliðine sebep kodu ilgili event ile tetiklenir.
        /// <remarks>ReasonCodeStateBeasW-OnApply üzerinden müdahale yapýlarak kullanýlýr.</remarks>
        /// <remarks>DiscountReasonCodeState-FillDataFromViewModel üzerinden ilgili discount event'i tetiklenir.</remarks>
        /// <remarks>ItemFunctionState içerisinden OnReasonCodeEvent_InvokePriceOverrideReasonCodeDialog metot üzerinden event tetiklenir.</remarks>
        /// <remarks> TaxChangeReasonCodeState FillDataFromViewModel->OnTaxChangeReasonCodeEvent_InvokeApplyAllItemsDialog üzerinden kullanýlýr.</remarks>
        /// </summary>
        public event ReasonCodeEventInvokePriceOverrideReasonCodeDialogHandler ReasonCodeEvent_InvokePriceOverrideReasonCodeDialog;
        
        /// <summary>
        /// Vergi Deðiþikliðine sebep kodu ilgili event ile tetiklenir.
        /// </summary>
        public event ReasonCodeEventInvokeTaxChangeReasonCodeDialogHandler ReasonCodeEvent_InvokeTaxChangeReasonCodeDialog;
        /// <summary>
        /// Raised by OnReasonCodeEvent_ItemReasonCodeApplied with the item and the reason code that
        /// was applied to it.
        /// </summary>
        public event ReasonCodeEventItemReasonCodeAppliedHandler ReasonCodeEvent_ItemReasonCodeApplied;
        /// <summary>
        /// Raised by OnReasonCodeEvent_TransactionReasonCodeApplied with the reason code applied to
        /// the whole transaction.
        /// </summary>
        public event ReasonCodeEventTransactionReasonCodeAppliedHandler ReasonCodeEvent_TransactionReasonCodeApplied;


        /* SalesRepState (Only Fiscal) */
        public event SalesRepEventInvokeLookupDialogHandler SalesRepEvent_InvokeLookupDialog;
        /// <summary>
        /// Raised by OnSalesRepEvent_SalesRepTransactionApplied with the sales rep now set on the
        /// transaction.
        /// </summary>
        public event SalesRepEventTransactionSalesRepApplied SalesRepEvent_SalesRepTransactionApplied;
        /// <summary>
        /// Raised by OnSalesRepEvent_SalesRepTransactionCleared with no arguments.
        /// </summary>
        public event SalesRepEventTransactionSalesRepCleared SalesRepEvent_SalesRepTransactionCleared;
        /// <summary>
        /// Raised by OnSalesRepEvent_SalesRepItemApplied with the sales rep and the item it was
        /// applied to.
        /// </summary>
        public event SalesRepEventItemSalesRepApplied SalesRepEvent_SalesRepItemApplied;
        /// <summary>
        /// Raised by OnSalesRepEvent_SalesRepItemCleared with the item whose sales rep was cleared.
        /// </summary>
        public event SalesRepEventItemSalesRepCleared SalesRepEvent_SalesRepItemCleared;
        

        /* OrderState */
        /// <summary>
        /// Ýþlemin ne durumda olduðunu belirlemek için burada tutar.
        /// </summary>
        public ICoupon CurrentCoupon { get; set; }

        /// <summary>
        /// Ýndirim olayýnýn belirttiði ürüne iþlemde olduðunu kontrol edilmesi durumunda tetiklenir.
        /// <remarks>ManualDiscountState içerisinde TenderEntryManager tarafýndan tetilenir.</remarks>
        /// </summary>
        /// <param name="transactionItem"></param>
        /// <param name="discountingPrice"></param>
        /// <param name="quantity"></param>
        /// <returns></returns>
        public bool OnDiscountEvent_CheckManuallyDiscount(ITransactionItem transactionItem, decimal discountingPrice, double? quantity = null)
        {
            try
            {
                // With no handler attached the check answers false, so no subscriber is treated
                // the same as a handler returning false.
                if (DiscountEvent_CheckManuallyDiscount == null) return false;
                // The item's own quantity is the default; a non-null quantity argument replaces
                // it, e.g. item quantity 3 with quantity 1.5 sends 1.5 to the handlers.
                var finalQuantity = transactionItem.Quantity;
                if (quantity != null)
                {
                    finalQuantity = quantity.Value;
                }
                var checkManuallyDiscountEventArgs = new CancelEventArgs();
                // The item, price and chosen quantity go to the handlers along with the
                // CancelEventArgs, and the raise result is returned unchanged.
                var returnValue = DiscountEvent_CheckManuallyDiscount.RaiseCancelableEvent(this, checkManuallyDiscountEventArgs, transactionItem, discountingPrice, finalQuantity);
                return returnValue;

            }
            catch (Exception e)
            {
                // Any handler exception is turned into a false result, and its message is kept for
                // the view model to show.
                TransactionViewModel.LastCommandErrorMessage = e.Message;
                Logger.WriteException(e);
                return false;
            }
        }

        /* DrawerState */

        /// <summary>
        /// Çekmece açma olayýnýn hareketsiz kalma sebebiyle tekilkenmesini saðlar.
        /// <remarks>NoSaleState içerisinde tetiklenir</remarks>
        /// </summary>
        public void OnDrawerEvent_InvokeDropDialog()
        {
            // Both drawer raisers send a fresh empty EventArgs and do nothing when no handler is
            // attached.
            if (DrawerEvent_InvokeDropDialog != null)
            {
                DrawerEvent_InvokeDropDialog.RaiseEvent(new EventArgs());
            }
        }

        /// <summary>
        /// Çekmece açma olayýnýn on manullay pay in alýmý sebebiyle tetiklenir.
        /// <remarks>NoSaleState içerisinde tetiklenir</remarks>
        /// </summary>
        public void OnDrawerEvent_InvokePayoutDialog()
        {
            if (DrawerEvent_InvokePayoutDialog != null)
            {
                DrawerEvent_InvokePayoutDialog.RaiseEvent(new EventArgs());
            }
        }

        /* TenderState */

        public void OnTenderEvent_Invoked()
        {
            // These simple tender raisers use ?. so an unsubscribed event is skipped without
            // error; handler exceptions are not caught here.
            TenderEvent_Invoked?.RaiseEvent(new EventArgs());
        }
        public void OnTenderEvent_Cancelled()
        {
            TenderEvent_Cancelled?.RaiseEvent();
        }
        public void OnTenderEvent_Completed(ITenderEntry tender)
        {
            TenderEvent_Completed?.RaiseEvent(tender, new EventArgs());
        }
        public void OnTenderEvent_AmountChanged(ITenderEntry tender)
        {
            TenderEvent_AmountChanged?.RaiseEvent(tender, new EventArgs());
        }
        public void OnTenderEvent_InsufficientAmountOccurred()
        {
            TenderEvent_InsufficientAmountOccurred?.RaiseEvent();
        }
        public void OnTenderEvent_InvokeDialog()
        {
            // Without a handler the busy flag is never touched.
            if (TenderEvent_InvokeDialog == null) return;
            try
            {
                // IsBusy is raised while the handlers run with the current
                // Transaction_TransactionType; the finally block clears it again even if a handler
                // throws, and the exception is only logged.
                TransactionViewModel.IsBusy = true;
                TenderEvent_InvokeDialog.RaiseEvent(Transaction_TransactionType);
                TransactionViewModel.IsBusy = false;
            }
            catch (Exception exception)
            {
                Logger.WriteException(exception);
            }
            finally
            {
                TransactionViewModel.IsBusy = false;
            }
        }
        public void OnTenderEvent_Begin()
        {
            TenderEvent_Begin?.RaiseEvent();
        }
        public bool OnTenderEvent_After()
        {
            // The busy flag is set before anything else, including the early return below.
            TransactionViewModel.IsBusy = true;
            var exceptionMessage = string.Empty;
            // When Post_IsPostPossible reports posting is impossible, the method returns true at
            // once and TenderEvent_After is not raised; the out message is not used here.
            if (!Post_IsPostPossible(out exceptionMessage))
            {
                return true;
            }

            if (TenderEvent_After != null)
            {
                var beforePaymentEventArgs = new CancelEventArgs();
                // With a handler attached, the method returns the RaiseCancelableEvent result for
                // a new CancelEventArgs with this model as sender.
                var returnValue = TenderEvent_After.RaiseCancelableEvent(this, beforePaymentEventArgs);
                return returnValue;
            }
            else
            {
                TransactionViewModel.IsBusy = true;
            }
            return false;
        }
        public bool OnTenderEvent_Before()
        {
            try
            {
                // Unlike OnTenderEvent_After, no post check happens here; false is returned when
                // there is no handler or when a handler throws.
                if (TenderEvent_Before != null)
                {
                    var beforePaymentEventArgs = new CancelEventArgs();
                    var returnValue = TenderEvent_Before.RaiseCancelableEvent(this, beforePaymentEventArgs);
                    return returnValue;
                }
                return false;
            }
            catch (Exception e)
            {
                // The exception message is kept in LastCommandErrorMessage and the exception is
                // logged before returning false.
                TransactionViewModel.LastCommandErrorMessage = e.Message;
                Logger.WriteException(e);
                return false;
            }
        }
        public void OnTenderEvent_ActiveTenderChanged(ITenderEntry selectedTenderEntry)
        {
            TenderEvent_ActiveTenderChanged?.RaiseEvent(selectedTenderEntry);
        }
        public void OnTenderEvent_ZeroTotalOccurred()
        {
            TenderEvent_ZeroTotalOccurred?.RaiseEvent();
        }

        /* SequentialTenderEventArgs */
        public void OnSequentialTenderEvent_InvokeDialog(ITenderEntry tenderEntry)
        {
            // The sequential tender raisers that use ?. do not catch handler exceptions, so those
            // propagate to the caller.
            SequentialTenderEvent_InvokeDialog?.RaiseEvent(tenderEntry);
        }
        public void OnSequentialTenderEvent_PayCancelled(ITenderEntry tender)
        {
            SequentialTenderEvent_PayCancelled?.RaiseEvent(tender);
        }
        public bool OnSequentialTenderEvent_BeforePay(ITenderEntry tender, decimal amountToPay)
        {
            try
            {
                // Same pattern as OnTenderEvent_Before: no handler or a thrown exception gives
                // false, otherwise the cancelable raise result for this tender and amount.
                if (SequentialTenderEvent_BeforePay != null)
                {
                    CancelEventArgs sequentialBeforeTenderEventArgs = new CancelEventArgs();
                    var returnValue = SequentialTenderEvent_BeforePay.RaiseCancelableEvent(sequentialBeforeTenderEventArgs, tender, amountToPay);
                    return returnValue;
                }
                return false;
            }
            catch (Exception e)
            {
                TransactionViewModel.LastCommandErrorMessage = e.Message;
                Logger.WriteException(e);
                return false;
            }
        }
        public void OnSequentialTenderEvent_AfterPay(ITenderEntry tender, decimal amountToPay)
        {
            try
            {
                // After-pay has no result; a failing handler only records its message and logs, so
                // the payment flow continues.
                if (SequentialTenderEvent_AfterPay != null)
                {
                    SequentialTenderEvent_AfterPay.RaiseEvent(tender, amountToPay);
                }
            }
            catch (Exception e)
            {
                TransactionViewModel.LastCommandErrorMessage = e.Message;
                Logger.WriteException(e);
            }
        }
        public void OnSequentialTenderdEvent_VoidCancelled(ITenderEntry tender)
        {
            SequentialTenderEvent_VoidCancelled?.RaiseEvent(tender);
        }
        public bool OnSequentialTenderEvent_BeforeVoid(ITenderEntry tender, decimal amountToVoid)
        {
            try
            {
                // Mirrors OnSequentialTenderEvent_BeforePay for voids, with the amount to void
                // passed to the handlers.
                if (SequentialTenderEvent_BeforeVoid != null)
                {
                    CancelEventArgs sequentialBeforeTenderEventArgs = new CancelEventArgs();
                    var returnValue = SequentialTenderEvent_BeforeVoid.RaiseCancelableEvent(sequentialBeforeTenderEventArgs, tender, amountToVoid);
                    return returnValue;
                }
                return false;
            }
            catch (Exception e)
            {
                TransactionViewModel.LastCommandErrorMessage = e.Message;
                Logger.WriteException(e);
                return false;
            }
        }
        public void OnSequentialTenderEvent_AfterVoid(ITenderEntry tender, decimal amountToVoid)
        {
            try
            {
                // Mirrors OnSequentialTenderEvent_AfterPay for voids.
                if (SequentialTenderEvent_AfterVoid != null)
                {
                    SequentialTenderEvent_AfterVoid.RaiseEvent(tender, amountToVoid);
                }
            }
            catch (Exception e)
            {
                TransactionViewModel.LastCommandErrorMessage = e.Message;
                Logger.WriteException(e);
            }
        }
        public bool OnSequentialTenderEvent_ForceCancel()
        {
            // There is no try/catch here, so unlike the before-pay and before-void checks, a
            // handler exception reaches the caller.
            if (SequentialTenderEvent_ForceCancel != null)
            {
                CancelEventArgs beforeTransactionEventArgs = new CancelEventArgs();
                var returnValue = SequentialTenderEvent_ForceCancel.RaiseCancelableEvent(beforeTransactionEventArgs);
                return returnValue;
            }
            return false;
        }

        /* ReasonCodeState */

        /// <summary>
        /// Artýrma deðiþikliði gibi iþlemlerde geri dönüþ olarak artýrmaya sebep kodu ilgili event ile tetiklenir.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRequired"></param>
        /// <param name="item"></param>
        public void OnReasonCodeEvent_InvokeReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, ITransactionItem item = null, 
            Action<object> callbackAction = null)
        {
            // The type list, the required flag, the optional item and the optional callback are
            // forwarded unchanged; handlers decide how to use a null item or callback.
            if (ReasonCodeEvent_InvokeReasonCodeDialog != null)
            {
                ReasonCodeEvent_InvokeReasonCodeDialog.RaiseEvent(type, isRequired, item, callbackAction);
            }
        }
        
        /// <summary>
        /// Ýndirime sebep kodu ilgili event ile tetiklenir
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRequired"></param>
        /// <param name="IsApplyingAllItemsReasonCode"></param>
        /// <param name="item"></param>
        /// <param name="IsApplyingMultipleItem"></param>
        public void OnReasonCodeEvent_InvokeDiscountReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false,
            ITransactionItem item = null, bool IsApplyingMultipleItem = false, Action<object> callbackAction = null)
        {
            // All six arguments are forwarded in the same order they are declared, including the
            // all-items and multiple-item flags.
            if (ReasonCodeEvent_InvokeDiscountReasonCodeDialog != null)
            {
                ReasonCodeEvent_InvokeDiscountReasonCodeDialog.RaiseEvent(type, isRequired, IsApplyingAllItemsReasonCode, item, IsApplyingMultipleItem, callbackAction);
            }
        }
        
        /// <summary>
        /// Fiyat Deðiþikliðine sebep kodu ilgili event ile tetiklenir.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRequired"></param>
        /// <param name="newPrice"></param>
        public void OnReasonCodeEvent_InvokePriceOverrideReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, 
            decimal newPrice, Action<object> callbackAction = null)
        {
            // The delegate is invoked directly with ?.Invoke rather than through RaiseEvent,
            // passing the new price along with the reason code types.
            ReasonCodeEvent_InvokePriceOverrideReasonCodeDialog?.Invoke(type, isRequired, newPrice, callbackAction);
        }
        
        /// <summary>
        /// Vergi Deðiþikliðine sebep kodu ilgili event ile tetiklenir.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRequired"></param>
        /// <param name="IsApplyingAllItemsReasonCode"></param>
        /// <param name="item"></param>
        /// <param name="IsApplyingMultipleItem"></param>
        public void OnReasonCodeEvent_InvokeTaxChangeReasonCodeDialog(List<ReasonCodeType> type, bool isRequired, bool IsApplyingAllItemsReasonCode = false,
            ITransactionItem item = null, bool IsApplyingMultipleItem = false, Action<object> callbackAction = null)
        {
            // Same argument order as the discount reason code dialog, so handlers of both events
            // receive identical flag positions.
            if (ReasonCodeEvent_InvokeTaxChangeReasonCodeDialog != null)
            {
                ReasonCodeEvent_InvokeTaxChangeReasonCodeDialog.RaiseEvent(type, isRequired, IsApplyingAllItemsReasonCode, item, IsApplyingMultipleItem, callbackAction);
            }
        }

        public void OnReasonCodeEvent_ItemReasonCodeApplied(ITransactionItem item, IReasonCode reasonCode)
        {
            // Both applied-notifications only raise when a handler exists and add nothing else.
            if (ReasonCodeEvent_ItemReasonCodeApplied != null)
            {
                ReasonCodeEvent_ItemReasonCodeApplied.RaiseEvent(item, reasonCode);
            }
        }
        public void OnReasonCodeEvent_TransactionReasonCodeApplied(IReasonCode reasonCode)
        {
            if (ReasonCodeEvent_TransactionReasonCodeApplied != null)
            {
                ReasonCodeEvent_TransactionReasonCodeApplied.RaiseEvent(reasonCode);
            }
        }

        /* SalesRepState */
        public void OnSalesRepEvent_InvokeLookupDialog(bool applyToTransaction)
        {
            // The flag tells the lookup dialog handlers whether the chosen rep applies to the
            // transaction rather than an item.
            SalesRepEvent_InvokeLookupDialog?.RaiseEvent(applyToTransaction);
        }
        public void OnSalesRepEvent_SalesRepTransactionApplied(ISalesRep salesRep)
        {
            SalesRepEvent_SalesRepTransactionApplied?.RaiseEvent(salesRep);
        }
        public void OnSalesRepEvent_SalesRepTransactionCleared()
        {
            SalesRepEvent_SalesRepTransactionCleared?.RaiseEvent();
        }
        public void OnSalesRepEvent_SalesRepItemApplied(ISalesRep salesRep, ITransactionItem item)
        {
            SalesRepEvent_SalesRepItemApplied?.RaiseEvent(salesRep, item);
        }
        public void OnSalesRepEvent_SalesRepItemCleared(ITransactionItem item)
        {
            SalesRepEvent_SalesRepItemCleared?.RaiseEvent(item);
        }

        /* AR State */
        public bool ARAccount_Save(ICustomer customer)
        {
            // The app data string is split on ':' only when it is not blank; otherwise null is
            // passed to SaveAR as the parts array.
            var appData = ARFactory.AR_GetRR_AppData();
            string[] appParts = null;
            if(!string.IsNullOrWhiteSpace(appData))
            {
                appParts = appData.Split(':');
            }
            var arResult = ARService.SaveAR(customer, appParts);
            // A null result from SaveAR means no save, so false is returned and OnAREvent_Saved is
            // not raised.
            if (arResult == null) return false;
            // The saved event gets both the customer and the SaveAR result before true is
            // returned.
            OnAREvent_Saved(customer, arResult);
            return true;
        }
        public bool IsCreatedARAccount(ICustomer customer)
        {
            // Delegates directly to ARService with no extra checks.
            return ARService.IsCreatedARAccount(customer);
        }

        /* DailySales State */

        
        public List<IDailySales> DailySales_GetTodaySales()
        {
            // Both readers return whatever the DailySalesFactory singleton gives back, without
            // filtering.
            return DailySalesFactory.Instance.GetTodaySales();
        }
        
        public List<IDailySales> DailySales_GetByIdList(List<int> idList)
        {
            return DailySalesFactory.Instance.GetByIds(idList);
        }

        /// <summary>
        /// Returns an empty string on success or the cannot-save message on failure, so callers
        /// test the string rather than a bool.
        /// </summary>
        private string DailySales_Post(List<IDailySales> dailySalesList)
        {
            var execptionMessage = string.Empty;

            // Daily sales data post.
            DailySales_PostProcess(dailySalesList);
            // DailySales_PostProcess runs first and may change totals and remove rows from the
            // caller's list before Save sees it.
            if (!DailySalesFactory.Instance.Save(dailySalesList))
            {
                execptionMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEDAILYSALES_MESSAGE;
                return execptionMessage;
            }
            return execptionMessage;
        }

        /// <summary>
        /// Async counterpart of DailySales_Post; the same empty-string-on-success convention holds.
        /// </summary>
        private async Task<string> DailySales_PostAsync(List<IDailySales> dailySalesList)
        {
            var errorMessage = string.Empty;

            // Daily sales post.
            DailySales_PostProcess(dailySalesList);
            var result = await DailySalesFactory.Instance.SaveAsync(dailySalesList);
            if (!result.Item1)
            {
                // The save result's second item is appended to the fixed message, so the caller
                // sees the reason along with the failure text.
                errorMessage = SharedConstants.TRANSACTION_ACTION_CANNOTSAVEDAILYSALES_MESSAGE + result.Item2;
                return errorMessage;
            }
            return errorMessage;
        }
        private void DailySales_PostProcess(List<IDailySales> dailySalesList)
        {
            // Rows to drop are collected and removed after the loop, so the indexed loop never
            // sees the list shrink under it.
            List<IDailySales> deleteDailySales = new List<IDailySales>();

            for (int i = 0; i < dailySalesList.Count; i++)
            {
                var dailySales = dailySalesList[i];

                // Only rows with TypeID 0 are adjusted or dropped; rows with a real cashier or
                // station id are left as they are.
                if (dailySales.TypeID == 0) // No cashier, no station.
                {
                    switch (dailySales.Type)
                    {
                        case DailySalesType.Station:
                        case DailySalesType.StationTaxable:
                        case DailySalesType.StationTaxExempt:
                        case DailySalesType.CashDeclaration:
                            // For the four station and cash declaration types, the TypeID 0 row
                            // keeps only the part not already covered by rows of the same type
                            // with a non-zero id, e.g. 150 minus 60 and 40 leaves 50.
                            dailySales.Total -= dailySalesList
                                .Where(x => x.TypeID != 0 && x.Type == dailySales.Type)
                                .Sum(x => x.Total);
                            break;
                    }
                    // A TypeID 0 row whose total is zero is dropped, whether it reached zero
                    // through the subtraction, e.g. 100 minus 60 and 40, or was zero already; this
                    // check covers every type.
                    if (dailySales.Total == 0)
                    {
                        deleteDailySales.Add(dailySales);
                    }
                }
            }
            if (deleteDailySales.Any())
            {
                foreach (var item in deleteDailySales)
                {
                    // Removal happens on the list passed in, so the caller's list is changed in
                    // place.
                    dailySalesList.Remove(item);
                }
            }
        }
        private DailySalesModel DailySales_Create(DailySalesType type, decimal total, int typeId = 0, DateTime? date = null)
        {
            // A null date falls back to today, and the time part is always cut off, so 14:30 on
            // any day is stored as midnight of that day.
            date = date ?? DateTime.Today;
            date = date.Value.Date;
            return new DailySalesModel
            {
                Date = date.Value,
                Total = total,
                Type = type,
                TypeID = typeId,
                StoreID = Configuration.StoreID
            };
        }
        /// <summary>
        /// Builds exactly two rows, with no station or TypeID 0 rows, for the given subtotal.
        /// </summary>
        private List<IDailySales> DailySales_Init(decimal subTotal)
        {
            var result = new List<IDailySales>();

            // Cashier dailySales.
            var cashierDailySales = DailySales_Create(DailySalesType.Cashier, subTotal - Transaction_TotalVouchers, Cashier.ID);
            result.Add(cashierDailySales);

            // Store dailySales.
            var storeDailySales = DailySales_Create(DailySalesType.Store, subTotal - Transaction_TotalVouchers, Configuration.Register.ID);
            result.Add(storeDailySales);

            return result;
        }
        /// <summary>
        /// Same two rows as DailySales_Init, but dated from the purchase history time and credited
        /// to its cashier instead of the current one.
        /// </summary>
        private List<IDailySales> DailySales_Init_ForOffline(decimal subTotal, IPurchaseHistory purchaseHistoryOffline)
        {
            var date = purchaseHistoryOffline.Time.Date;
            var cashierId = purchaseHistoryOffline.CashierID;
            var result = new List<IDailySales>();

            // Cashier dailySales.
            var cashierDailySales = DailySales_Create(DailySalesType.Cashier, subTotal - Transaction_TotalVouchers, cashierId, date.Date);
            result.Add(cashierDailySales);

            // Store dailySales.
            var storeDailySales = DailySales_Create(DailySalesType.Store, subTotal - Transaction_TotalVouchers, Configuration.Register.ID, date.Date);
            result.Add(storeDailySales);

            return result;
        }

        /* OrderState */


        public void WorkOrder_Cancel(int? orderNumber)
        {
            // The four cancel entry points differ only in the OrderType they pass to
            // Order_PreCancel.
            Order_PreCancel(OrderType.WorkOrder, orderNumber);
        }
        public void Layaway_Cancel(int? orderNumber)
        {
            Order_PreCancel(OrderType.Layaway, orderNumber);
        }
        public void Quote_Cancel(int? orderNumber)
        {
            Order_PreCancel(OrderType.Quote, orderNumber);
        }
        public void BackOrder_Cancel(int? orderNumber)
        {
            Order_PreCancel(OrderType.BackOrder, orderNumber);
        }

        private void Order_PreCancel(OrderType orderType, int? orderNumber)
        {
            if (orderNumber == null)
            {
                // The enum cast keeps the underlying number, so each OrderType used here must
                // share its numeric value with the matching TransactionType.
                OnOrderEvent_InvokeRecallDialog((TransactionType)orderType);
                return;
            }
            // When no order is found for the given number, the same recall dialog opens as when no
            // number was given.
            var order = Order_GetByID(orderNumber.Value);
            if (order == null)
            {
                OnOrderEvent_InvokeRecallDialog((TransactionType)orderType);
                return;
            }
            // A found order is selected as if it were picked from the recall dialog for that
            // order's transaction type.
            Order_SelectOrderOnRecallForTransactionType(order, (TransactionType)orderType);
        }
        public void Order_Cancel()
        {
            // Nothing happens unless the transaction is marked Transaction_IsRecbraneNiader and
            // Order_RecbraneNiader is set.
            if (Transaction_IsRecbraneNiader && Order_RecbraneNiader != null)
            {
                // A true result from the cancel-before hook stops the cancel: the cancelled
                // notification is raised and the save type is left unchanged.
                if (OnOrderEvent_CancelBefore(Order_RecbraneNiader))
                {
                    OnOrderEvent_CancelCancelled(Order_RecbraneNiader);
                    return;
                }
                // The save type is set to Cancel before the tender dialog opens, so the tender
                // flow runs in cancel mode.
                OrderSaveType = OrderSaveType.Cancel;

                OnTenderEvent_InvokeDialog();

                // After the dialog, a true result from the cancel-after hook raises the cancelled
                // notification; OrderSaveType stays at Cancel either way.
                if (OnOrderEvent_CancelAfter(Order_RecbraneNiader))
                {
                    OnOrderEvent_CancelCancelled(Order_RecbraneNiader);
                }
            }
        }
    }
}
