using SelneRia.POS.Models.Transaction.Factories;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Utilities;
using SelneRia.POS.Contracts;
using SelneRia.POS.Models.Transaction.TransactionEvents;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Resources;
using System.Windows;

namespace SelneRia.POS.Models.Transaction
{
    public partial class TransactionModel : BaseModel, ITransaction
    {
        /// <summary>
        /// Check validation for Dept Field
        /// </summary>
        public bool Department_ValidateCode(string departmentCode)
        {
            return DepartmentFactory.Instance.ValidateCode(departmentCode);
        }

        /// <summary>
        /// Retrieves all Department Sales under the same batch id
        /// </summary>
        public ObservableCollection<IDepartmentSales> Report_GetDepartmentCollectionByBatchNumberAndRegisterID(string batchNumber, string registerId)
        {
            // A new ObservableCollection is built on each call from the factory result. A null
            // result makes the constructor throw ArgumentNullException. Adding or removing items
            // in the returned collection does not change the factory's sequence.
            return new ObservableCollection<IDepartmentSales>(DepartmentSalesFactory.Instance.GetDepartmentCollectionByBatchNumberAndRegisterID(batchNumber, registerId));
        }

        /// <summary>
        /// Retrieves all report hour collection under the same register id and batch number
        /// </summary>
        public ObservableCollection<IReportHour> Report_GetReportHourCollectionByBatchNumberAndRegisterID(string batchNumber, string registerId)
        {
            // Same rule as the department report: each call gets its own collection, and a null
            // factory result throws.
            return new ObservableCollection<IReportHour>(ReportHourFactory.Instance.GetCollectionByBatchNumberAndRegisterID(batchNumber, registerId));
        }

        /// <summary>
        /// Checks if category code is valid
        /// </summary>
        public bool Category_ValidateCode(string categoryCode)
        {
            return CategoryFactory.Instance.ValidateCode(categoryCode);
        }

        /// <summary>
        /// Saves the register
        /// </summary>
        private bool Register_Save(IRegister register)
        {
            // Save is called through IFactory<IRegister>, so the interface's Save is used whatever
            // other Save members RegisterFactory has.
            return ((IFactory<IRegister>)RegisterFactory.Instance).Save(register);
        }

        /// <summary>
        /// Gets the Register Model using Register Number
        /// </summary>
        public IRegister Register_GetByNumer(int number)
        {
            return RegisterFactory.Instance.GetByNumber(number);
        }

        /// <summary>
        /// Get Tare Config list by base id
        /// </summary>
        public ObservableCollection<WaM_TareConfig> TareConfig_GetTareConfigCollection(int baseID)
        {
            return Wam_TareConfigFactory.GetTareConfigCollectionByBaseID(baseID);
        }

        /// <summary>
        /// Get preset tare by base id
        /// </summary>
        public WaM_PresetTare Tare_GetPresetTareByBaseID(int baseID)
        {
            return Wam_PresetTareFactory.GetWaMPresetTareByBaseID(baseID);
        }

        /// <summary>
        /// Refresh all items
        /// </summary>
        public void ItemCache_ForceUpdate()
        {
            ((ICacheableFactory)BaseItemFactory.Instance).ForceUpdateCached();
        }

        /// <summary>
        /// Refresh all customers
        /// </summary>
        public void CustomerCache_ForceUpdate()
        {
            // Lookup requests depend on this customer cache being fully loaded, as checked in
            // OnCustomerEvent_InvokeLookupDialog.
            BaseCustomerFactory.Instance.ForceUpdateCached();
        }

		#region Customer Events

		/// <summary>
		/// Fires when an customer is updated
		/// </summary>
		public event CustomerEventUpdatedHandler CustomerEvent_Updated;

		/// <summary>
		/// Fires when an customer is cleared
		/// </summary>
		public event CustomerEventClearedHandler CustomerEvent_Cleared;

		/// <summary>
		/// Fires when a customer is changed
		/// </summary>
		public event CustomerEventSelectedHandler CustomerEvent_Selected;

		/// <summary>
		/// Fires when the EnterAmountToPay action is called
		/// </summary>
		public event CustomerEventInvokeEnterAmountToPayDialogHandler CustomerEvent_InvokeEnterAmountToPayDialog;

		/// <summary>
		/// Fires when the EnterAmountToPay action is completed
		/// </summary>
		public event CancelEventHandler CustomerEvent_EnterAmountToPayCompleted;

		/// <summary>
		/// Fires when the new Customer action is called
		/// </summary>
		public event CustomerEventInvokeNewDialogtHandler CustomerEvent_InvokeNewDialog;

		/// <summary>
		/// Fires when the Select shipping address action is called
		/// </summary>
		public event CustomerEventInvokeSelectShippingAddressControlHandler CustomerEvent_InvokeSelectShippingAddressDialog;

		/// <summary>
		/// Fires when the Customer On Edit action is called
		/// </summary>
		public event CustomerEventInvokeEditDialogHandler CustomerEvent_InvokeEditDialog;

		/// <summary>
		/// Fires before the Customer On Edit action is called
		/// </summary>
		public event CustomerEventInvokeEditDialogHandler CustomerEvent_InvokeEditDialogBefore;
		/// <summary>
		/// Fires when the Customer on Display history is called
		/// </summary>
		public event CustomerEventDisplayHistoryHandler CustomerEvent_InvokeDisplayHistory;

		/// <summary>
		/// Fires when the Customer is Saved as new
		/// </summary>
		public event CustomerEventSaveNewHandler CustomerEvent_SaveNew;

		/// <summary>
		/// Fies when customer initialization is complete
		/// </summary>
		public event CustomerEventInitCompletedHandler CustomerEvent_InitCompleted;

		/// <summary>
		/// Fires when the Customer is save or edited
		/// </summary>
		public event AREventSavedHandler AREvent_Saved;

		/// <summary>
		/// Fires when the Customer write log is called
		/// </summary>
		public event AREventInvokeWriteLogHandler AREvent_InvokeWriteLogHandler;

		/// <summary>
		/// Fires when the customer is save as edit
		/// </summary>
		public event CustomerEventSaveEditHandler CustomerEvent_SaveEdit;

		/// <summary>
		/// Fires when the download action is completed
		/// </summary>
		public event CustomerEventDownloadCompletedHandler CustomerEvent_DownloadCompleted;

		/// <summary>
		/// Fires when a customer is edited to adapt new workflow in AR
		/// </summary>
		public event CustomerEventSaveEditHandler CustomerEvent_Edited_AsARAccount;

		/// <summary>
		/// Fires when new customer is added ( stand alone process )
		/// </summary>
		public event CustomerEventSaveNewHandler CustomerEvent_New_As_ARAccount;

		/// <summary>
		/// On request for getting Online Customer
		/// </summary>
		public event CustomerEventRequestFindingCustomerOnlineHandler CustomerEvent_OnRequestFindingCustomerOnline;

		/// <summary>
		/// On request to search Online Customer
		/// </summary>
		public event CustomerEventRequestSearchingCustomerOnlineHandler CustomerEvent_OnRequestSearchingCustomerOnline;

		/// <summary>
		/// On AddCentralCustomerToLocal
		/// </summary>
		public event CustomerEventAddCentralCustomerToLocalHandler CustomerEvent_AddCentralCustomerToLocal;

		/// <summary>
		/// On InvokeGlobalPurchaseHistoryView
		/// </summary>
		public event CustomerEventInvokeGlobalPurchaseHistoryViewHandler CustomerEvent_InvokeGlobalPurchaseHistoryView;

		/// <summary>
		/// Fires when the download action is completed.
		/// </summary>
		/// <param name="customerSyncGuid">SyncGuid of the downloaded customer.</param>
		public void OnCustomerEvent_DownloadCompleted(Guid customerSyncGuid)
        {
            if (CustomerEvent_DownloadCompleted != null)
            {
                CustomerEvent_DownloadCompleted.RaiseEvent(customerSyncGuid);
            }
        }

        /// <summary>
        /// Fires when the cleared action is invoked
        /// </summary>
        public void OnCustomerEvent_Cleared()
        {
            if (CustomerEvent_Cleared != null)
            {
                CustomerEvent_Cleared.RaiseEvent(new EventArgs());
            }
        }

        /// <summary>
        /// Fires when a customer is updated
        /// </summary>
        public virtual void OnCustomerEvent_Updated(ICustomer oldCustomer, ICustomer newCustomer)
        {
            if (CustomerEvent_Updated != null)
            {
                // Handlers get the previous customer first and the new one second. Either may be
                // whatever the caller passed, including null.
                CustomerEvent_Updated.RaiseEvent(oldCustomer, newCustomer, new EventArgs());
            }
        }

        /// <summary>
        /// Handlers receive the criteria and the isForce flag passed to
        /// OnCustomerEvent_InvokeLookupDialog, after the busy, cache and order-process checks have
        /// passed.
        /// </summary>
        public event CustomerEventInvokeLookupDialogHandler CustomerEvent_InvokeLookupDialog;

        /// <summary>
		/// Fires when the InvokeLookupDialog action is called
		/// </summary>
		public void OnCustomerEvent_InvokeLookupDialog(string criteria, bool isForce = false)
        {
            // A forced lookup skips only the busy check. The cache and order-process checks below
            // still apply, and the flag is passed on to the handlers.
            if (!isForce && (TransactionViewModel.IsBusy))
                return;

            // Lookup waits until the customer cache has loaded every record. Until then the
            // cashier gets a please-wait message and no lookup event is raised, so a search never
            // runs against a partly filled cache.
            if (!DataCachedManager.GetFactory(typeof(BaseCustomerModel)).IsLoadedAllCacheData)
            {
                SelvaRel.Show(Strings.GLOBAL_PLEASEWAIT_RECORDSISLOADING_MESSAGE,
                                                   Strings.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Asterisk, false);
                return;
            }

            // When the current order process does not allow a customer change, the lookup is
            // dropped here without any message of its own.
            if (!CheckIfCanChangeCustomerForOrderProcess())
            {
                return;
            }

            if (CustomerEvent_InvokeLookupDialog != null)
            {
                // The isForce flag is forwarded so handlers can tell that the busy check was
                // skipped.
                CustomerEvent_InvokeLookupDialog.RaiseEvent(criteria, new EventArgs(), isForce);
            }
        }

        /// <summary>
        /// Only the last subscriber's boolean result reaches the caller of
        /// OnCustomerEvent_InvokeFindDialog.
        /// </summary>
        public event CustomerEventInvokeFindDialogHandler CustomerEvent_InvokeFindDialog;

        /// <summary>
        /// Fires when the InvokeFindDialog action is called
        /// </summary>
        public bool OnCustomerEvent_InvokeFindDialog(string criteria)
        {
            // Same order-process rule as the lookup. A refusal returns false, the same result as
            // when nobody handles the find.
            if (!CheckIfCanChangeCustomerForOrderProcess())
            {
                return false;
            }
            // The handler is invoked directly. With several subscribers the result is the last
            // one's return value, and an exception from a handler reaches the caller.
            return CustomerEvent_InvokeFindDialog != null && CustomerEvent_InvokeFindDialog(criteria, new EventArgs());
        }

        [Obsolete]
        public bool OnCustomerEvent_InvokeFindDialog()
        {
            return true;
        }

        /// <summary>
        /// Raised only through OnCustomerEvent_GetAutoAccountNumberOnCentral, which maps a missing
        /// subscriber to -1.
        /// </summary>
        public event CustomerEventGetAutoAccountNumberOnCentralHandler CustomerEvent_GetAutoAccountNumberOnCentral;

        /// <summary>
        /// Occurs when getting auto number from Central or Central's local.
        /// </summary>
        /// <returns>Auto account number, otherwise -1.</returns>
        public int OnCustomerEvent_GetAutoAccountNumberOnCentral()
        {
            if (CustomerEvent_GetAutoAccountNumberOnCentral != null)
            {
                // Invoked directly: with several subscribers only the last one's number is
                // returned, and a handler exception reaches the caller.
                return CustomerEvent_GetAutoAccountNumberOnCentral();
            }

            // -1 means no handler produced a number. Callers must treat it as "no auto number",
            // not as an account number.
            return -1;
        }

        /// <summary>
        /// A missing subscriber means every account number passes the uniqueness check.
        /// </summary>
        public event CustomerEventCheckAccountNumberIsUniqueHandler CustomerEvent_CheckAccountNumberIsUnique;

        /// <summary>
        /// Occurs when checking account number is unique or not.
        /// </summary>
        /// <returns><c>true</c> if the account number is unique, otherwise <c>false</c>.</returns>
        public bool OnCustomerEvent_CheckAccountNumberIsUnique(string accountNumber)
        {
            // With no subscriber every account number counts as unique, so uniqueness is only
            // enforced when a handler is attached. The delegate is invoked directly, so with
            // several subscribers only the last one's answer counts.
            return CustomerEvent_CheckAccountNumberIsUnique == null || CustomerEvent_CheckAccountNumberIsUnique(accountNumber);
        }

		/// <summary>
		/// Fires when the customer is selected
		/// </summary>
		public void OnCustomerEvent_Selected(ICustomer customer)
        {
            if (CustomerEvent_Selected != null)
            {
                CustomerEvent_Selected.RaiseEvent(customer, new EventArgs());
            }
        }

        /// <summary>
        /// Fires when the new customer action is called
        /// </summary>
        public void OnCustomerEvent_New()
		{
            // Unlike the lookup there is no force option. A new-customer request made while busy
            // is dropped without a message.
            if (TransactionViewModel.IsBusy)
                return;

            if (CustomerEvent_InvokeNewDialog != null)
            {
                CustomerEvent_InvokeNewDialog.RaiseEvent(new EventArgs());
            }
        }

        /// <summary>
        /// Fires when the select shipping address action is called.
        /// </summary>
        public void OnCustomerEvent_InvokeSelectShippingAddressDialog(ICustomer customer)
        {
            // The customer check comes before the permission check. With no customer the cashier
            // sees the missing-customer error even without AllowChangeCustomer.
            if (customer == null)
            {
                SelvaRel.Show(SharedConstants.
                                    CUSTOMER_ACTION_SELECTSHIPPINGADDRESS_WITHOUTCUSTOMER_PROMPT,
                                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error,
                                    false);
                return;
            }

            // Changing the shipping address needs the same AllowChangeCustomer privilege as
            // editing and viewing history.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.AllowChangeCustomer))
            {
                SelvaRel.Show(SharedConstants.
                                    TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOVIEWOREDITCUSTOMER_MESSAGE,
                                    SharedConstants.
                                    GLOBAL_RMHPOS_TITLE,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning,
                                    false);
                return;
            }

            if (CustomerEvent_InvokeSelectShippingAddressDialog != null)
            {
                CustomerEvent_InvokeSelectShippingAddressDialog.RaiseEvent(customer);
            }
        }

        /// <summary>
        /// Fires when the edit customer action is called
        /// </summary>
        public void OnCustomerEvent_Edit(ICustomer customer)
        {
            // Only the privilege is checked here. The customer is forwarded to both edit events
            // unchanged.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.AllowChangeCustomer))
            {
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOVIEWOREDITCUSTOMER_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning,
                    false);
                return;
            }

            // The Before event is raised first, so its subscribers always run before any
            // InvokeEditDialog subscriber.
            if (CustomerEvent_InvokeEditDialogBefore != null)
            {
                CustomerEvent_InvokeEditDialogBefore.RaiseEvent(customer, new EventArgs());
            }

            if (CustomerEvent_InvokeEditDialog != null)
            {
                CustomerEvent_InvokeEditDialog.RaiseEvent(customer, new EventArgs());
            }
        }

        /// <summary>
        /// Fires when the display history customer action is called
        /// </summary>
        public void OnCustomerEvent_DisplayHistory(ICustomer customer)
        {
            // Viewing history is gated by AllowChangeCustomer, the privilege also used for
            // editing.
            if (!Security.Security_GetPermissionByUserPrivileges(UserPrivilegesEnum.AllowChangeCustomer))
            {
                SelvaRel.Show(SharedConstants.TRANSACTION_ACTION_DONOTHAVEPERMISSIONTOVIEWOREDITCUSTOMER_MESSAGE,
                    SharedConstants.GLOBAL_RMHPOS_TITLE,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning,
                    false);
                return;
            }
            if (CustomerEvent_InvokeDisplayHistory != null)
            {
                CustomerEvent_InvokeDisplayHistory.RaiseEvent(customer, new EventArgs());
            }
        }

		/// <summary>
		/// Fires when the customer is actually saved
		/// </summary>
		public void OnAREvent_Saved(ICustomer customer, IAR_Account accountAR)
        {
            if (AREvent_Saved != null)
            {
                AREvent_Saved.RaiseEvent(customer, accountAR);
            }
        }

        /// <summary>
        /// Fires when the write log action is actually called
        /// </summary>
        public void OnAREvent_InvokeWriteLogHandler(IAR_Account accountAR)
        {
            if (AREvent_InvokeWriteLogHandler != null)
            {
                AREvent_InvokeWriteLogHandler.RaiseEvent(accountAR);
            }
        }

        /// <summary>
        /// Fires when the customer new to be saved is called
        /// </summary>
        public void OnCustomerEvent_SaveNew(ICustomer customer)
        {
            if (CustomerEvent_SaveNew != null)
            {
                CustomerEvent_SaveNew.RaiseEvent(customer);
            }
        }

        /// <summary>
        /// Fires when the customer initialization has been completed
        /// </summary>
        public void OnCustomerEvent_InitCompleted(Guid syncGuid)
        {
            if (CustomerEvent_InitCompleted == null)
                return;

            CustomerEvent_InitCompleted.RaiseEvent(syncGuid);
        }

        /// <summary>
        /// Fires when the customer edit to be saved is called
        /// </summary>
        public void OnCustomerEvent_SaveEdit(ICustomer customer)
        {
            if (CustomerEvent_SaveEdit != null)
            {
                CustomerEvent_SaveEdit.RaiseEvent(customer);
            }
        }

		/// <summary>
		/// Fires when the EnterAmountToPay action is called
		/// </summary>
		public void OnCustomerEvent_InvokeEnterAmountToPayDialog(ICustomer customer)
        {
            if (CustomerEvent_InvokeEnterAmountToPayDialog != null)
            {
                CustomerEvent_InvokeEnterAmountToPayDialog.RaiseEvent(customer);
            }
        }

        /// <summary>
        /// Fires when EnterAmountToPay is completed
        /// </summary>
        public bool OnCustomerEvent_EnterAmountToPayCompleted()
        {
            // With no subscriber the result is false. Otherwise the result of RaiseCancelableEvent
            // is returned, with this model as the sender.
            if (CustomerEvent_EnterAmountToPayCompleted != null)
            {
                var e = new CancelEventArgs();
                // The sender passed to the handlers is this model, not a customer.
                return CustomerEvent_EnterAmountToPayCompleted.RaiseCancelableEvent(this, e);
            }
            return false;
        }

        public event ItemEventInvokeCustomerItemSaleHistoryDialogHandler ItemEvent_InvokeCustomerItemSaleHistoryDialog;

        /// <summary>
		/// Fires when the InvokeCustomerItemSaleHistoryDialog action is called
		/// </summary>
		public void OnItemEvent_InvokeCustomerItemSaleHistoryDialog()
        {
            if (ItemEvent_InvokeCustomerItemSaleHistoryDialog != null)
            {
                ItemEvent_InvokeCustomerItemSaleHistoryDialog.RaiseEvent();
            }
        }

        /// <summary>
		/// Fires when a customer is updated for ARAccount new workflow
		/// </summary>
		public void OnCustomer_EditedAs_ARAccount(ICustomer customer)
        {
            if (CustomerEvent_Edited_AsARAccount != null)
            {
                // Invoked directly rather than through RaiseEvent. Handlers run in subscription
                // order, and an exception from one skips the rest and reaches the caller.
                CustomerEvent_Edited_AsARAccount(customer);
            }
        }


        /// <summary>
        /// Fires when a new customer is added , ARAccount new workflow
        /// </summary>
        public void OnCustomer_New_ARAccount(ICustomer customer)
        {
            if (CustomerEvent_New_As_ARAccount != null)
            {
                // Invoked directly, like the edited event above. A handler exception reaches the
                // caller and later subscribers are skipped.
                CustomerEvent_New_As_ARAccount(customer);
            }
        }

        public IEnumerable<IBaseCustomer> OnCustomerEvent_OnRequestFindingCustomerOnline(string customerCriteria, List<string> customerAttribute)
        {
            if (CustomerEvent_OnRequestFindingCustomerOnline != null)
            {
                // Returns the last subscriber's result, and a handler exception reaches the
                // caller.
                return CustomerEvent_OnRequestFindingCustomerOnline(customerCriteria, customerAttribute);
            }
            // Null, not an empty sequence, means no online lookup is attached. Callers must check
            // for null before enumerating.
            return null;
        }

        public IEnumerable<IBaseCustomer> OnCustomerEvent_OnRequestSearchingCustomerOnline(string searchCriteria)
        {
            if (CustomerEvent_OnRequestSearchingCustomerOnline != null)
            {
                return CustomerEvent_OnRequestSearchingCustomerOnline(searchCriteria);
            }
            // Null when no online search handler is attached. An empty result from a handler is
            // passed through as is.
            return null;
        }

        public void OnCustomerEvent_AddCentralCustomerToLocal(IBaseCustomer customer)
        {
            if (CustomerEvent_AddCentralCustomerToLocal != null)
            {
                // Invoked directly, so a failure in a handler propagates to the caller.
                CustomerEvent_AddCentralCustomerToLocal(customer);
            }
        }

        public void OnCustomerEvent_InvokeGlobalPurchaseHistoryView(ICustomer customer)
        {
            // The null-conditional call does nothing when there is no subscriber, the same effect
            // as the explicit null checks elsewhere.
            CustomerEvent_InvokeGlobalPurchaseHistoryView?.Invoke(customer);
        }
        #endregion Customer Events

        #region Save Events

        /// <summary>
        /// Raised through OnCustomerEvent_SaveBefore, which turns handler exceptions into a false
        /// result.
        /// </summary>
        public event CustomerEventSaveBeforeHandler CustomerEvent_SaveBefore;

        /// <summary>
        /// Fires when the SaveBefore action is called
        /// </summary>
        public bool OnCustomerEvent_SaveBefore(ICustomer customer)
        {
            // Exceptions from SaveBefore handlers do not escape. The message is kept in
            // LastCommandErrorMessage, the exception is logged, and false is returned. That is the
            // same value as when nobody subscribed, so callers cannot tell a failure from a
            // missing handler by the result alone.
            try
            {
                if (CustomerEvent_SaveBefore != null)
                {
                    var e = new CancelEventArgs();
                    return CustomerEvent_SaveBefore.RaiseCancelableEvent(customer, e);
                }
                return false;
            }
            catch (Exception ex)
            {
                // The error message is stored before logging, so the view model can show it even
                // if the caller only looks at the false result.
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                SelneRia.POS.Core.Shared.Service.Logging.Logger.WriteException(ex);

                return false;
            }
        }

        public event CustomerEventSaveBeforeNoCloseHandler CustomerEvent_SaveBeforeNoClose;

        /// <summary>
        /// Fires when the SaveBefore action is called
        /// </summary>
        public bool OnCustomerEvent_SaveBeforeNoClose(ICustomer customer)
        {
            // Same error handling as OnCustomerEvent_SaveBefore: a handler exception is stored,
            // logged and turned into false.
            try
            {
                if (CustomerEvent_SaveBeforeNoClose != null)
                {
                    var e = new CancelEventArgs();
                    return CustomerEvent_SaveBeforeNoClose.RaiseCancelableEvent(customer, e);
                }
                return false;
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                SelneRia.POS.Core.Shared.Service.Logging.Logger.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Raised when a save is cancelled from outside the customer dialog. The customer is passed
        /// through unchanged.
        /// </summary>
        public event CustomerEventSaveCancelledHandler CustomerEvent_SaveCancelled;

        /// <summary>
        /// Fires when the SaveCanceled actions is completed
        /// from outside of customer dialog
        /// </summary>
        public void OnCustomerEvent_SaveCancelled(ICustomer customer)
        {
            if (CustomerEvent_SaveCancelled != null)
            {
                CustomerEvent_SaveCancelled.RaiseEvent(customer);
            }
        }

        #endregion Save Events


        #region Batch Events

        public event BatchEventOpenedHandler BatchEvent_Opened;

        /// <summary>
        /// Fires when the batch is Opened
        /// </summary>
        public void OnBatchEvent_Opened(IBatch batch)
        {
            if (BatchEvent_Opened != null)
            {
                // Handlers receive the opened batch and an empty EventArgs. The batch is not
                // checked for null.
                BatchEvent_Opened.RaiseEvent(batch, new EventArgs());
            }
        }

        public event BatchEventClosedHandler BatchEvent_Closed;

        /// <summary>
        /// Fires when the batch is Closed
        /// </summary>
        public void OnBatchEvent_Closed(IBatch batch)
        {
            if (BatchEvent_Closed != null)
            {
                // Handlers receive the closed batch as passed by the caller.
                BatchEvent_Closed.RaiseEvent(batch, new EventArgs());
            }
        }

        public event BatchEventBlindCloseoutHandler BatchEvent_BlindCloseout;

        /// <summary>
        /// Fires when the batch is BlindCloseout
        /// </summary>
        public void OnBatchEvent_BlindCloseout(IBatch batch)
        {
            if (BatchEvent_BlindCloseout != null)
            {
                BatchEvent_BlindCloseout.RaiseEvent(batch, new EventArgs());
            }
        }

        public event BatchEventInvokeOpenAmountHandler BatchEvent_InvokeOpenAmount;

        /// <summary>
        /// Fires when the OpenAmount action is called
        /// </summary>
        public void OnBatchEvent_InvokeOpenAmount()
        {
            if (BatchEvent_InvokeOpenAmount != null)
            {
                BatchEvent_InvokeOpenAmount.RaiseEvent();
            }
        }

        public event BatchEventInvokeCloseAmountHandler BatchEvent_InvokeCloseAmount;

        /// <summary>
        /// Fires when the CloseAmount action is called
        /// </summary>
        public void OnBatchEvent_InvokeCloseAmount()
        {
            if (BatchEvent_InvokeCloseAmount != null)
            {
                BatchEvent_InvokeCloseAmount.RaiseEvent();
            }
        }

        public event BatchEventOpenAmountEnteredHandler BatchEvent_OpenAmountEntered;

        /// <summary>
        /// Fires when the OpenAmount is entered
        /// </summary>
        public void OnBatchEvent_OpenAmountEntered(IBatch batch)
        {
            if (BatchEvent_OpenAmountEntered != null)
            {
                BatchEvent_OpenAmountEntered.RaiseEvent(batch, new EventArgs());
            }
        }

        public event BatchEventCloseAmountEnteredHandler BatchEvent_CloseAmountEntered;

        /// <summary>
        /// Fires when the CloseAmount is entered
        /// </summary>
        public void OnBatchEvent_CloseAmountEntered(IBatch batch)
        {
            if (BatchEvent_CloseAmountEntered != null)
            {
                BatchEvent_CloseAmountEntered.RaiseEvent(batch, new EventArgs());
            }
        }

        public event BatchEventInvokeXReportViewerDialogHandler BatchEvent_InvokeXReportViewerDialog;

        /// <summary>
        /// Fires when the X report viewer action is called
        /// </summary>
        public void OnBatchEvent_InvokeXReportViewerDialog()
        {
            if (BatchEvent_InvokeXReportViewerDialog != null)
            {
                BatchEvent_InvokeXReportViewerDialog.RaiseEvent(new EventArgs());
            }
        }

        public event BatchEventInvokeSelectBatchDialogHandler BatchEvent_InvokeSelectBatchDialog;

        /// <summary>
        /// Fires when the select batch action is called
        /// </summary>
        public void OnBatchEvent_InvokeSelectBatchDialog(int batchNumber)
        {
            if (BatchEvent_InvokeSelectBatchDialog != null)
            {
                // The batch number is passed straight to the handlers, with no range check here.
                BatchEvent_InvokeSelectBatchDialog.RaiseEvent(batchNumber);
            }
        }

        #endregion Batch Events


        #region Check if offline mode is avaiable

        /// <summary>
        /// True if an offline connection string is set and the offline database can be reached
        /// </summary>
        private bool _isOfflineModeAvailable => !string.IsNullOrWhiteSpace(RHSettingsBase.OfflineConnectionString) &&
                                                RHSettingsBase.TestDBConnection(RHSettingsBase.OfflineConnectionString);

        #endregion Check if offline mode is avaiable

        /// <summary>
        /// The event is named ReadWeightScale while its raiser is OnTransactionEvent_ReadWeight.
        /// Search by both names when tracing weight readings.
        /// </summary>
        public event TransactionEventReadWeight TransactionEvent_ReadWeightScale;

        /// <summary> Fires when the a weight is measured by a scale device. </summary>
        /// <param name="weight"></param>
        public void OnTransactionEvent_ReadWeight(double weight)
        {
            if (TransactionEvent_ReadWeightScale != null)
            {
                // The weight is forwarded as measured. No range or zero check is made here.
                TransactionEvent_ReadWeightScale.RaiseEvent(weight);
            }
        }

        /// <summary>
        /// Raised through OnTransactionEvent_ScanCompleted, which returns false both when no
        /// handler exists and when a handler throws.
        /// </summary>
        public event TransactionEventScanCompleted TransactionEvent_ScanCompleted;

        /// <summary>
        /// Fires when the ScanCompleted action is called
        /// </summary>
        public bool OnTransactionEvent_ScanCompleted(string code)
        {
            // A failing scan handler is logged and its message stored in LastCommandErrorMessage.
            // The caller only sees false, as it would with no subscriber.
            try
            {
                if (TransactionEvent_ScanCompleted != null)
                {
                    var e = new CancelEventArgs();
                    return TransactionEvent_ScanCompleted.RaiseCancelableEvent(code, e);
                }
                return false;
            }
            catch (Exception ex)
            {
                TransactionViewModel.LastCommandErrorMessage = ex.Message;
                SelneRia.POS.Core.Shared.Service.Logging.Logger.WriteException(ex);

                return false;
            }
        }

        public event TransactionEventInvokeRecallDialogHandler TransactionEvent_InvokeRecallDialog;

        /// <summary>
        /// Fires when the InvokeRecallDialog action is called
        /// </summary>
        public void OnTransactionEvent_InvokeRecallDialog(RecallType recallType)
        {
            // A recall request made while the view model is busy is dropped before any cancel is
            // attempted.
            if (TransactionViewModel.IsBusy)
                return;

			// The sale in progress must be cancelled first. The recall dialog is raised only when
			// Transaction_CancelTransaction reports success, so a refused or failed cancel leaves
			// the current sale in place and no recall event fires.
			if (Transaction_CancelTransaction(false))
			{
				if (TransactionEvent_InvokeRecallDialog != null)
				{
					TransactionEvent_InvokeRecallDialog.RaiseEvent(recallType);
				}
			}
        }

        public event TransactionEventToggleSalesTransactionHandler TransactionEvent_ToggleSalesTransaction;

        /// <summary>
        /// Fires when the ToggleSalesTransaction action is called
        /// </summary>
        public void OnTransactionEvent_ToggleSalesTransaction()
        {
            if (TransactionEvent_ToggleSalesTransaction != null)
            {
                TransactionEvent_ToggleSalesTransaction.RaiseEvent(new EventArgs());
            }
        }

        public event TransactionEventPostFailed TransactionEvent_PostFailed;

        /// <summary>
        /// Fires when the PostFailed action is called
        /// </summary>
        public void OnTransactionEvent_PostFailed()
        {
            if (TransactionEvent_PostFailed != null)
            {
                TransactionEvent_PostFailed.RaiseEvent();
            }
        }

        /// <summary>
        /// The raiser for this event is OnTransaction_PostCompleted, without the Event part in its
        /// name.
        /// </summary>
        public event TransactionEventPostingCompleted TransactionEvent_PostCompleted;

        /// <summary>
        /// Fires when the PostCompleted action is called
        /// </summary>
        public void OnTransaction_PostCompleted(int transactionNumber, TransactionType transactionType)
        {
            if (TransactionEvent_PostCompleted != null)
            {
                // Handlers receive the posted transaction number together with its type.
                TransactionEvent_PostCompleted.RaiseEvent(transactionNumber, transactionType);
            }
        }

        public event TransactionEventCompletedHandler TransactionEvent_Completed;

        /// <summary>
        /// Fires when the Completed action is called
        /// </summary>
        public void OnTransactionEvent_Completed()
        {
            if (TransactionEvent_Completed != null)
            {
                TransactionEvent_Completed.RaiseEvent();
            }
        }

        public event TransactionEventTransactionSyncJobCreatedHandler TransactionEvent_TransactionSyncJobCreated;

        /// <summary>
        /// Fires when a transaction sync job is created
        /// </summary>
        public void OnTransactionEvent_TransactionSyncJobCreated()
        {
            if (TransactionEvent_TransactionSyncJobCreated != null)
            {
                TransactionEvent_TransactionSyncJobCreated.RaiseEvent();
            }
        }

        public event TransactionEventBeginHandler TransactionEvent_Begin;

        /// <summary>
        /// Fires when the Begin event is called.
        /// </summary>
        public void OnTransactionEvent_Begin()
        {
            if (TransactionEvent_Begin != null)
            {
                TransactionEvent_Begin.RaiseEvent();
            }
        }

        public event TransactionEventCancelledHandler TransactionEvent_Cancelled;

        /// <summary>
        /// Fires when the Cancelled action is called
        /// </summary>
        public void OnTransactionEvent_Cancelled()
        {
            if (TransactionEvent_Cancelled != null)
            {
                TransactionEvent_Cancelled.RaiseEvent();
            }
        }

    }
}
