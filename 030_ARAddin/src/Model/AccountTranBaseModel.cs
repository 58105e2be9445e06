/*
 * Builds and posts an accounts-receivable transaction for the current point-of-sale session. It
 * covers two cases: a sale or return charged to the customer's account, and a stand-alone payment
 * on account. The constructor pulls the session context, the current POS transaction and its view
 * model from the service provider. InitRegisterTran, or InitRegisterAccountPayment (which calls
 * RunAccountPayment), builds AccountTransaction, Request and a ledger batch kept both in
 * BOAccountJournalBatch and the static BATCH. SetPaymentReceivedAmount copies the journal onto
 * BATCH and stamps Request.GUID with the batch GUID. PostTransaction checks that GUID, writes the
 * AR transaction, posts the batch, applies any selected invoices or credit memos, clears BATCH and
 * returns account totals. UpdateTransactionReference and RemoveAREntriesOnTransactionCancelled
 * then run direct SQL keyed by the posted AR_TransactionID.
 */
using System;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using ARAddin.ARModels;
using ARAddin.BusinessLogicLayer;
using MELDADEX.AR.AddIn;
using System.Collections.Generic;
using System.Linq;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.ViewModels;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Extensions;
using SelneRia.POS.Core.Shared.Helpers;
using ARAddin.Core;
using SelneRia.POS.Core;
using MELDADEX.Store.Core.EntityFramework.Enums;
using ARAddin.ViewModels;
using SelneRia.POS.Resources;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows;
using SelneRia.POS.Core.BaseDialogs;
using MELDADEX.Store.Core.EntityFramework.Extensions;

namespace ARAddin.Model
{
	public class AccountTranBaseModel : NotifyPropertyChangedBase
	{
		
		#region Protected Members   

		/// <summary>
		/// Singleton provider, read only by the constructor to resolve the session services.
		/// </summary>
		ServiceProvider serviceProvider = ServiceProvider.Instance;
        private IBusinessContext _remoteAccessCTX;
        /// <summary>
        /// Backing field for Request; PostTransaction and the Init methods read and replace the
        /// same object through either name.
        /// </summary>
        recAccountRequest _request = null;
        private TranStep _activeStep;
        private ARTranType _ARtrType;
        
        /// <summary>
        /// Backing field for AccountBO; RunAccountPayment assigns it directly, so no AccountBO
        /// change notification is raised there.
        /// </summary>
        private AccountJournal _bo = null;
        private AR_LedgerEntryModel _boJournalEntry;
        /// <summary>
        /// Static, so one batch is shared by every instance of this class. InitRegisterTran and
        /// RunAccountPayment overwrite it, PostTransaction sets it to null after posting, and
        /// PostTransaction returns null at its guard while it is null.
        /// </summary>
        public static AR_LedgerEntryModel BATCH;
        private decimal applyingInvoices_Balance = 0;
        
        private bool canEditApplicationMethod = false;
        #endregion
        #region Constructor
        
		/// <summary>
		/// Each service is fetched only when registered, so TranContext, Transaction or
		/// TransactionViewModel can stay null; Transaction and TranContext must be registered
		/// before the Init and Post methods run, since those dereference them directly.
		/// </summary>
		public AccountTranBaseModel(  )
        {
            if (serviceProvider.IsRegistered(typeof(ISessionContext)))
            {
                this.TranContext = (ISessionContext)serviceProvider.GetService(typeof(ISessionContext));
            }
            if (serviceProvider.IsRegistered(typeof(ITransaction)))
            {
                this.Transaction = (ITransaction)serviceProvider.GetService(typeof(ITransaction));
            }
            if (serviceProvider.IsRegistered(typeof(ITransactionViewModel)))
            {
                this.TransactionViewModel = (ITransactionViewModel)serviceProvider.GetService(typeof(ITransactionViewModel));
            }
            _request = new recAccountRequest();
            AccountTransaction = new AR_TransactionModel();
            // Sets a static flag on ObjectEncoder, so the value applies process-wide and not just
            // to this instance.
            ObjectEncoder.POSAddIn = true;
        }
        #endregion

        #region IHaveTransactionContext Members

        /// <summary>
        /// Filled from the ISessionContext registration; CreateTransaction reads Access.UserID from
        /// it.
        /// </summary>
        public IBusinessContext TranContext { get; private set; }
        public ITransaction Transaction { get; private set; }
        
        public ITransactionViewModel TransactionViewModel { get; private set; }
        
		public recAccountRequest Request
        {
            get { return _request; }
            set { _request = value; }
        }

        public bool CancelARTran { get; set; }

        /// <summary>
        /// Set only by PostTransaction from the id returned by ARTransaction_Post. It stays 0 until
        /// then, and both SQL methods use it as their key.
        /// </summary>
        public int AR_TransactionID { get; private set; }

        /// <summary>
        /// Both Init methods reset this to 0.
        /// </summary>
        public Int16 ActivePage { get; set; }

        /// <summary>
        /// Raises ActiveStep change notification on every set, including when the value is
        /// unchanged.
        /// </summary>
        public TranStep ActiveStep
        {
            get
            {
                return _activeStep;
            }
            set
            {
                _activeStep = value;
                NotifyPropertyChanged("ActiveStep");
                
            }
        }

        /// <summary>
        /// Unlike ActiveStep, setting this raises no change notification.
        /// </summary>
        public ARTranType ARTransactionType
        {
            get
            {
                return _ARtrType;
            }
            set
            {
                _ARtrType = value;
            }
        }

		
        public bool InitialisingAccountBeforeTransaction { get; set; }

        /// <summary>
        /// True only when a journal exists, its AccountID is nonzero and differs from its
        /// CustomerID, and the batch is not Indirect. For example, AccountID 7 with CustomerID 7
        /// gives false. It reads BOAccountJournalBatch.Indirect, so the batch must be set whenever
        /// AccountBO is.
        /// </summary>
        public bool IsViewableCustomerSummary
        {
            get
            {
                return AccountBO != null && AccountBO.AccountID != 0 && AccountBO.AccountID != AccountBO.CustomerID && !BOAccountJournalBatch.Indirect;
            }
        }

		public AccountJournal AccountBO
        {
            get
            {
                return this._bo;
            }
            set
            {
                this._bo = value;
                NotifyPropertyChanged("AccountBO");
            }
        }

        /// <summary>
        /// Holds the same batch as static BATCH after each Init; it keeps that batch after
        /// PostTransaction nulls BATCH.
        /// </summary>
        public AR_LedgerEntryModel BOAccountJournalBatch { get; set; }
        public AR_TransactionModel AccountTransaction { get; set; }

        public AR_LedgerEntryModel BOJournalEntry
        {
            get
            {
                return _boJournalEntry;
            }
            set
            {
                _boJournalEntry = value;
            }
        }

        public PaymentProfileModel CustomPaymentProfileModel { get; set; }

        /// <summary>
        /// Setting it raises ApplyingInvoices_Balance change notification for bound views.
        /// </summary>
        public decimal ApplyingInvoices_Balance
        {
            get
            {
                return applyingInvoices_Balance;
            }
            set
            {
                applyingInvoices_Balance = value;
                NotifyPropertyChanged("ApplyingInvoices_Balance");
            }
        }

        /// <summary>
        /// InitRegisterTran sets this; bound views are notified on every set.
        /// </summary>
        public bool CanEditApplicationMethod
        {
            get
            {
                return canEditApplicationMethod;
            }
            set
            {
                canEditApplicationMethod = value;
                NotifyPropertyChanged("CanEditApplicationMethod");
            }
        }

        /// <summary>
        ///  Initialize register Customer payment on account and open a new batch
        /// </summary>
        /// <param name="amount"></param>
		public void InitRegisterTran(decimal amount)
        {
            // Resets the wizard to its first page and the register step before the models are
            // rebuilt.
            ActivePage = 0;
            ActiveStep = TranStep.RegisterTranOrPayment;

            // A fresh AccountTransaction is created first, so the journal entry and batch below
            // are both built on it rather than on a previous one.
            AccountTransaction = new AR_TransactionModel();
            BOJournalEntry = new AR_LedgerEntryModel(this.AccountTransaction);

			// Dynamic because it holds either the numeric customer id or, on MSSQL, the sync GUID
			// that replaces it.
			dynamic Customer_ID = Transaction.Customer.ID;
            // On MSSQL the customer id is swapped for the sync GUID of the matching row in the
            // Customer table's ID column before it reaches AccountTransaction.Init.
            if (MELDADEX.APP.Core.Shared.AppSettings.Database.DatabaseType == MELDADEX.APP.Core.Shared.Contracts.DatabaseType.MSSQLDatabase)
			{
                Customer_ID = SyncGuidHelper.GetSyncGuidFromId("Customer", "ID", Customer_ID);
			}
			// A Return becomes a CreditMemo request and every other transaction type becomes an
			// Invoice. PostTransaction keeps Invoice and CreditMemo apart when posting the batch,
			// but CreateTransaction records any non-Payment type as CreditMemo.
			Request = new recAccountRequest();
			Request.DocumentType = Transaction.Transaction_TransactionType == TransactionType.Return
				? (int)AccountDocumentType.CreditMemo
				: (int)AccountDocumentType.Invoice;
			
			// Amount and Balance start equal; SetPaymentReceivedAmount later overwrites both with
			// the same value.
			Request.Amount = amount;
			Request.Balance = amount;
            Request.CashierID = Transaction.Cashier.ID;

            ARTransactionType = ARTranType.RegisterTransaction;
			// The third argument is false here and true in InitRegisterAccountPayment; the amount
			// is passed twice and the last argument is 0.
			AccountTransaction.Init(Customer_ID, DateTime.Now, false, amount, amount, 0);
            
            // Request.CustomerID takes the id as resolved by AccountTransaction, not the raw
            // Customer_ID built above.
            AccountTransaction.ResolveCustomer();
			Request.CustomerID = AccountTransaction.CustomerID;

            // The new batch is stored in both the instance property and static BATCH, so
            // SetPaymentReceivedAmount and PostTransaction find it.
            AR_LedgerEntryModel BatchNew = new AR_LedgerEntryModel(this.AccountTransaction);
			BOAccountJournalBatch = BatchNew;
			BATCH = BatchNew;
            // Editable only for a nonzero amount outside a FinalizeInvoice recall; an amount of 0
            // gives false whatever the recall type.
            CanEditApplicationMethod = (amount != 0 && Transaction.RecallType != RecallType.FinalizeInvoice) ? true : false;
        }

        /// <summary>
        /// Initialize Register Account Payment payment without attachment to a journal entry
        /// </summary>
        /// <param name="customer"></param>
        /// <returns></returns>
		public bool InitRegisterAccountPayment(ICustomer customer)
        {
			// Returns false when ResolveCustomer fails; Request and AccountTransaction have
			// already been replaced by then, but the POS transaction type is left unchanged.
			dynamic customerID = customer.ID;
			if ( MELDADEX.APP.Core.Shared.AppSettings.Database.DatabaseType == MELDADEX.APP.Core.Shared.Contracts.DatabaseType.MSSQLDatabase)
			{
				// Same MSSQL swap to the customer's sync GUID as in InitRegisterTran.
				customerID = SyncGuidHelper.GetSyncGuidFromId("Customer", "ID", customer.ID);
			}
            ActivePage = 0;
            ActiveStep = TranStep.RegisterTranOrPayment;
            Request = new recAccountRequest();
            Request.CashierID = Transaction.Cashier.ID;
            // Marks this model as a payment flow; Request.DocumentType below is Payment, which
            // CreateTransaction and PostTransaction both test.
            ARTransactionType = ARTranType.ReceivePayment;
            AccountTransaction = new AR_TransactionModel();
            Request.DocumentType = (int)AccountDocumentType.Payment;
			// Starts with zero amounts; the real amount arrives later through
			// SetPaymentReceivedAmount.
			AccountTransaction.Init(customerID, DateTime.Now, true, 0, 0, 0);
            if (AccountTransaction.ResolveCustomer())
            {
                Request.CustomerID = AccountTransaction.CustomerID;
                // Switching the POS transaction to ReceivePayment makes PostTransaction stamp
                // references on the journal and batch details.
                Transaction.Transaction_TransactionType = TransactionType.ReceivePayment;
                // Creates the journal and batch with amount 0 before returning true.
                RunAccountPayment(0);
                return true;
            }
            return false;
        }

		
		/// <summary>
		/// Writes the reference "prefix:number" (for example "INV" and 1052 give "INV:1052") onto
		/// the posted AR transaction, its ledger entries and the details of the ledger entry picked
		/// by the TOP 1 subquery. A reference is written only where it is null or empty, while
		/// DocumentID is overwritten on the transaction and ledger entry rows.
		/// </summary>
		internal void UpdateTransactionReference(string prefix, int transactionNumber )
		{
             // Uses RHSettingsBase.ConnectionString directly rather than going through
             // ARInternalService.
             using (SqlConnection conn = new SqlConnection(RHSettingsBase.ConnectionString))
			 {
				conn.Open();
				SqlCommand cmd = new SqlCommand(@"UPDATE [AR_Transaction] SET [Reference]=CASE WHEN ISNULL([Reference],'')='' THEN @Reference ELSE [Reference] END ,[DocumentID]=@DocumentID
                WHERE ID=@TransactionID;
                UPDATE [AR_LedgerEntry] SET [DocumentID]=@DocumentID, [Reference]=CASE WHEN ISNULL([Reference],'')='' THEN @Reference ELSE [Reference] END 
                WHERE [TransactionID]=@TransactionID;
                UPDATE [AR_LedgerEntryDetail] SET [Reference]=CASE WHEN ISNULL([Reference],'')='' THEN @Reference ELSE [Reference] END 
                WHERE [LedgerEntryID] = (SELECT TOP 1 [ID] FROM [AR_LedgerEntry] WHERE [TransactionID]=@TransactionID )",conn);
				// Fill Param
				cmd.Parameters.AddRange(new []{
					new SqlParameter("@Reference",string.Format("{0}:{1}", prefix,  transactionNumber )),
					new SqlParameter("@DocumentID",   transactionNumber ),
					new SqlParameter("@TransactionID",AR_TransactionID)
				});
				// The three UPDATE statements run as one command batch on this connection.
				cmd.ExecuteNonQuery();
			 }

		}
       
        /// <summary>
        /// Record Customer payment on account and attach to open account journal
        /// </summary>
        /// <param name="amount"></param>
       
		public void RunAccountPayment(decimal amount)
        {
            // Builds a new batch on AccountTransaction; Create(false) returns the journal that
            // becomes AccountBO.
            AR_LedgerEntryModel _Batch = new AR_LedgerEntryModel(this.AccountTransaction);
            _bo = _Batch.Create(false);
            // The given amount is used unless the journal's summary balance is negative. In that
            // case AmountABS is given that balance: amount 0 with SummaryBalance -25 assigns -25.
            _bo.AmountABS = amount;
            if (_bo.SummaryBalance < 0)
            {
                _bo.AmountABS = _bo.SummaryBalance.Value;
            }
            // Resets the journal entry to an empty model not tied to AccountTransaction, unlike
            // InitRegisterTran.
            _boJournalEntry = new AR_LedgerEntryModel();
            _bo.ApplicationMethod = AccountApplicationMethod.ApplicationToDocument;
            // The batch goes into both the instance property and static BATCH, as in
            // InitRegisterTran.
            BOAccountJournalBatch = _Batch;
            BATCH = _Batch;
            // Copies the POS reference and comment onto the journal; PostTransaction prefers this
            // Reference when it is non-empty.
            _bo.Reference = Transaction.Transaction_ReferenceNumber;
            _bo.Description = Transaction.Transaction_Comment;
            // General is the value the journal keeps; the ApplicationToDocument set above is
            // replaced here.
            _bo.ApplicationMethod = AccountApplicationMethod.General;
        }



        /// <summary>
        /// Sets the payment received amount and other attributes section.
        /// </summary>
        /// <param name="paymentAmount"></param>
		public void SetPaymentReceivedAmount(decimal paymentAmount)
        {
            // Needs a prior Init so BATCH is not null. It attaches the current journal as the
            // batch's BOR, which PostTransaction later adjusts and reads for the account summary.
            BATCH.BOR = AccountBO;
            // The posting date comes from the journal, so CreateTransaction uses it instead of
            // today's date when it is set.
            Request.PostingDate = BATCH.BOR.PostingDate;
            Request.Balance = paymentAmount;
            Request.Amount = paymentAmount;
            // PostTransaction compares this GUID with BATCH.GUID and posts nothing on a mismatch,
            // so this method must run after the Init call and before posting.
            Request.GUID = BATCH.GUID;
            Request.CashierID = Transaction.Cashier.ID;
            Request.BatchNumber = Transaction.BatchCurrent.BatchNumber;
        }

        /// <summary>
        /// Re-raises a ledger entry field change as a property change of the same name on this
        /// model.
        /// </summary>
        private void _boJournalEntry_FieldChanged(object sender, ARAddin.Core.FieldChangedEventArgs e)
        {
            NotifyPropertyChanged(e.FieldName);
        }


        /// <summary>
        /// Posts the transaction by AmountApplied / DocumentType.  This will update AccountTransaction account which will impact Customer Open and Aged totals.
        /// </summary>
        /// <param name="tranReferencePrefix"></param>
        /// <param name="referenceNumber"></param>
        /// <param name="paymentModel">paymentModel != null will post applied invoices ....</param>
        /// <returns></returns>
		public recAccountState PostTransaction(string tranReferencePrefix, int referenceNumber, PaymentModel paymentModel = null)
        {
            // Returns null without writing anything when there is no request or batch, or when the
            // batch was replaced after SetPaymentReceivedAmount stamped the GUID.
            if (_request == null || BATCH == null || BATCH.GUID != _request.GUID)
            {
                return null;
            }

            // Quotes and layaways saved from sale-like transactions are treated like returns and
            // payments for reference stamping.
            bool isHeldOrders = false;

            if (Transaction.Transaction_TransactionType == TransactionType.Sale
                || Transaction.Transaction_TransactionType == TransactionType.ReturnSale
                || Transaction.Transaction_TransactionType == TransactionType.WorkOrderSale
                || Transaction.Transaction_TransactionType == TransactionType.FinalizeInvoice)
            {
                if (Transaction.OrderSaveType == OrderSaveType.Quote || Transaction.OrderSaveType == OrderSaveType.Layaway)
                {
                    isHeldOrders = true;
                }
            }

            // For returns, payments and held orders, the request reference is the journal's own
            // reference or, when that is empty, "prefix:number". For example, "RCPT" and 15 give
            // "RCPT:15".
            if ((Transaction.Transaction_TransactionType == TransactionType.Return || Transaction.Transaction_TransactionType == TransactionType.ReceivePayment) || isHeldOrders)
            {
                if (String.IsNullOrEmpty(AccountBO.Reference))
                {
                    _request.Reference = String.Format("{0}:{1}", tranReferencePrefix, referenceNumber);  
                }                                                                                         
                else                                                                                      
                {                                                                                         
                    _request.Reference = AccountBO.Reference;                                             
                }                                                                                         

                // Writes the built reference back to the journal only for a non-indirect batch and
                // only when the journal's reference is empty.
                if (!BOAccountJournalBatch.Indirect && String.IsNullOrEmpty(AccountBO.Reference))
                {
                    AccountBO.Reference = _request.Reference;
                }
                // Batch detail lines with an empty reference take the request reference; filled
                // ones keep theirs.
                foreach (AR_LedgerEntryDetailModel item in BATCH.List)
                {
                    if (String.IsNullOrEmpty(item.Reference))
                    {
                        item.Reference = _request.Reference;
                    }
                }
            }


            int transactionID = 0;
            // DocumentID is set before CreateTransaction so the stored AR transaction carries the
            // reference number.
            _request.DocumentID = referenceNumber;
            var tranType = CreateTransaction(TranContext, _request);
            // Every post gets a freshly generated sync GUID.
            tranType.SyncGuid = SyncGuidHelper.GenerateSyncGuid();
            // The returned id is kept on this model and on the POS transaction; the SQL update and
            // delete methods key on it.
            transactionID = ARInternalService.Instance.ARTransaction_Post(tranType);
            AR_TransactionID = transactionID;
            Transaction.AR_TransactionID = transactionID;
            MELDADEX.AR.DB.AccountDocumentType DocumentType;
            // Maps the request's integer document type to the DB enum; any value other than
            // Invoice or CreditMemo posts as Payment.
            switch (_request.DocumentType)
            {
                case (int)AccountDocumentType.Invoice:
                    DocumentType = MELDADEX.AR.DB.AccountDocumentType.Invoice;
                    break;
                case (int)AccountDocumentType.CreditMemo:
                    DocumentType = MELDADEX.AR.DB.AccountDocumentType.CreditMemo;
                    break;
                default:
                    DocumentType = MELDADEX.AR.DB.AccountDocumentType.Payment;
                    break;
            }


            // For a payment with a journal attached, the journal amount is adjusted by the negated
            // request amount before the batch posts. An amount of 50 calls AdjustAmount(-50).
            if (_request.DocumentType == (int)AccountDocumentType.Payment && BATCH.BOR != null)
            {
                BATCH.BOR.AdjustAmount(-_request.Amount);
            }

            PostingResult result = null;
            // If the batch post throws, a message box shows the error. OK continues with result
            // null, which skips invoice application but still builds the account summary; any
            // other answer rethrows.
            try
            {
                result = BATCH.Post(transactionID, DocumentType, _request.DocumentID,
                  _request.Reference, this.Transaction.Configuration.StoreID
                    , this, paymentModel, this.Transaction);
            }
            catch (Exception ex)
            {
                if (SelvaRel.Show( ex.Message, Strings.AR_ACCOUNTRECEIVABLES_TITLE, MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                {
                    throw ex;
                }
            }

            // Invoice and credit memo application happens only when a payment model is given and
            // the batch post returned a result.
            if (paymentModel != null && result != null)
            {
                /*
                 * This is where invoices gets applied to the journal entry
                 */

                if (paymentModel.IsAllowingOverPayment &&
                    paymentModel.CreditMemoInvoiceList.Any())
                {
                    // With overpayment allowed, ticking any one credit memo ticks them all.
                    if (paymentModel.CreditMemoInvoiceList.Any(x => x.Apply))
                    {
                        foreach (var item in paymentModel.CreditMemoInvoiceList)
                        {
                            item.Apply = true;
                        }
                    }
                }

                if (paymentModel.IsAllowingUnderPayment &&
                    paymentModel.CreditMemoInvoiceList.Any())
                {
                    if (paymentModel.CreditMemoInvoiceList.Any(x => x.Apply))
                    {
                        // Spreads what is left of the payment (PaymentReceived minus
                        // AmountApplied) over the credit memos in list order.
                        decimal remainingAmount = paymentModel.PaymentReceived - paymentModel.AmountApplied;
                        // For example, remaining 30 with memos of 20 and 50: the first becomes 30
                        // and remaining drops to 0, then the second is unticked and set to 0. A
                        // memo whose amount is at least the remainder keeps its own AmountToApply,
                        // and that amount is subtracted.
                        foreach (var item in paymentModel.CreditMemoInvoiceList)
                        {
                            if (remainingAmount == 0)
                            {
                                item.Apply = false;
                                item.AmountToApply = 0;
                            }
                            else if (remainingAmount <= item.AmountToApply)
                            {
                                item.Apply = true;
                                remainingAmount -= item.AmountToApply;
                            } else if (remainingAmount > item.AmountToApply)
                            {
                                item.Apply = true;
                                item.AmountToApply = remainingAmount;
                                remainingAmount = 0;
                            }
                        }
                    }
                }

                // List of Invoices to be applied
                var invoices = new List<InvoiceEntry>();

                // Ordinary invoices are included when ticked or when they carry a positive
                // AmountToApply; credit memos are included only when ticked.
                if (paymentModel.Invoices.Any())
                {
                    if (paymentModel.Invoices.Any(x => x.Apply || x.AmountToApply > 0))
                    {
                        invoices.AddRange(paymentModel.Invoices.Where(x => x.Apply || x.AmountToApply > 0));
                    }
                }

                if (paymentModel.CreditMemoInvoiceList.Any())
                {
                    if (paymentModel.CreditMemoInvoiceList.Any(x => x.Apply))
                    {
                        invoices.AddRange(paymentModel.CreditMemoInvoiceList.Where(x => x.Apply));
                    }
                }


                if (invoices.Any())
                {
                    // When the batch post produced no ledger entry, the first ticked credit memo's
                    // own journal entry becomes the applying entry. If there is none, nothing is
                    // applied.
                    bool isOverLap = result.LedgerEntry == null;

                    AccountJournalEntry boLedger = null;

                    if (isOverLap && paymentModel != null)
                    {
                        
                        var invoice = paymentModel.CreditMemoInvoiceList.FirstOrDefault(x => x.Apply);

                        if (invoice != null)
                        {
                            boLedger = invoice.JournalEntry;
                        }
                    }

                    if (!isOverLap || boLedger != null)
                    {

                        if (isOverLap && boLedger != null)
                        {
                            //Sum of Invoices to be applied from overpayment
                            decimal amountApplied = invoices.Where(x => x.JournalEntry.LedgerType == AccountLedgerType.CreditMemo).Sum(x => x.AmountToApply);

                            // The applying detail sits on the credit memo's entry for the total of
                            // the CreditMemo-type amounts. For example, memos of 15 and 10 give
                            // 25. With MELDADEX central enabled the local id is used instead of
                            // the server id.
                            var detail = new AR_LedgerEntryDetailModel();
                            detail.LedgerEntryID = Transaction.IsMELDADEXCentralEnabled ? boLedger.LocalId : boLedger.ID;
                            detail.AccountID = boLedger.AccountID;
                            detail.LedgerType = boLedger.LedgerType;
                            detail.PostingDate = DateTime.Now;
                            detail.DueDate = DateTime.Now; // its payment entry, no need to due
                            detail.DetailType = 5;
                            detail.Reference = boLedger.Reference;
                            detail.Amount = amountApplied;
                            detail.AmountACY = amountApplied;
                            detail.AmountLCY = amountApplied;
                            detail.AuditEntryID = 0;
                            detail.AppliedEntryID = 0;
                            detail.AppliedAmount = 0;

                            // The id returned here links each following adjusting detail through
                            // AppliedEntryID; the push call follows the post for the same detail.
                            var applyingEntryId = ARInternalService.Instance.AR_LedgerEntryDetailModel_Post(detail);
                            ARInternalService.Instance.AR_LedgerEntryDetailModel_PushTotalRecord(detail);

                            //Handling Applying to Invoices of Over Payment

                            foreach (var invoice in invoices)
                            {
                                // Only CreditMemo-type entries are adjusted in this branch; other
                                // selected invoices are skipped here.
                                if (invoice.JournalEntry.LedgerType != AccountLedgerType.CreditMemo)
                                {
                                    continue;
                                }

                                var detailInvoice = new AR_LedgerEntryDetailModel();
                                detailInvoice.LedgerEntryID = Transaction.IsMELDADEXCentralEnabled ? invoice.JournalEntry.LocalId : invoice.JournalEntry.ID;
                                detailInvoice.AccountID = boLedger.AccountID;
                                detailInvoice.LedgerType = invoice.JournalEntry.LedgerType;
                                detailInvoice.PostingDate = DateTime.Now;
                                detailInvoice.DueDate = invoice.JournalEntry.DueDate;
                                detailInvoice.DetailType = 5;
                                detailInvoice.Reference = boLedger.Reference;
                                // Applied amounts are stored negated on the target entry, so
                                // applying 15 records -15.
                                detailInvoice.Amount = invoice.AmountToApply * -1; // deduct payment
                                detailInvoice.AmountACY = invoice.AmountToApply * -1; // deduct payment
                                detailInvoice.AmountLCY = invoice.AmountToApply * -1; // deduct payment
                                detailInvoice.AuditEntryID = 0;
                                detailInvoice.AppliedEntryID = applyingEntryId;
                                detailInvoice.AppliedAmount = invoice.AmountToApply * -1;
                                ARInternalService.Instance.AR_LedgerEntryDetailModel_Adjusting_Post(detailInvoice, invoice.JournalEntry);

                                // The new balance is the entry balance minus the amount applied,
                                // so a balance of 40 with 40 applied gives 0 and sets a closing
                                // date.
                                var newBalance = invoice.JournalEntry.Balance - invoice.AmountToApply;
                                // The balance change is written through a mapped EF model, not by
                                // changing the in-memory JournalEntry.
                                var le = invoice.JournalEntry.MapTo<MELDADEX.Store.Core.EntityFramework.Models.ARLedgerEntryModel>();
                                le.Balance = newBalance;
                                if (newBalance == 0)
                                {
                                    le.ClosingDate = DateTime.Now;
                                }
                                ARInternalService.Instance.AR_LedgerEntryModel_Update(le);
                            }
                            //Handling Applying to Invoices of Over Payment End


                            var newBalCreditMemo = boLedger.Balance + amountApplied;
                            // The applying credit memo's balance is raised by the total applied,
                            // so -25 plus 25 gives 0 and closes it; any other result clears
                            // ClosingDate.
                            var le1 = boLedger.MapTo<MELDADEX.Store.Core.EntityFramework.Models.ARLedgerEntryModel>();
                            le1.Balance = newBalCreditMemo;
                            if (newBalCreditMemo == 0)
                            {
                                le1.ClosingDate = DateTime.Now;
                            }
                            else
                            {
                                le1.ClosingDate = null;
                            }
                            // A second mapped copy with the same balance and closing date is
                            // posted, while le1 is queued for sync when MELDADEX central is
                            // enabled.
                            var m = boLedger.MapTo<MELDADEX.Store.Core.EntityFramework.Models.ARLedgerEntryModel>();
                            m.Balance = newBalCreditMemo;
                            m.ClosingDate = le1.ClosingDate;

                            ARInternalService.Instance.AR_LedgerEntryModel_Post(m);

                            if (Transaction.IsMELDADEXCentralEnabled)
                            {
                                Transaction.AR_SyncObjectList.Add(le1);
                            }
                        }
                        else if (result.LedgerEntry != null)
                        {
                            // Inside this block paymentModel is never null, so type ends up
                            // Payment and DueDate stays equal to PostingDate.
                            var type = AccountLedgerType.CreditMemo;

                            if (paymentModel != null)
                            {
                                type = AccountLedgerType.Payment;
                            }

                            var detail = new AR_LedgerEntryDetailModel();
                            detail.LedgerEntryID = result.LedgerEntry.ID;
                            detail.AccountID = result.LedgerEntry.AccountID;
                            detail.LedgerType = type;
                            detail.PostingDate = result.LedgerEntry.PostingDate;
                            detail.DueDate = detail.PostingDate;
                            if (type == AccountLedgerType.CreditMemo)
                            {
                                detail.DueDate = result.LedgerEntry.DueDate;
                            }
                            detail.DetailType = 5;
                            detail.Reference = result.LedgerEntry.Reference;

                            // The applying detail on the posted entry carries the total
                            // AmountToApply of every selected invoice and credit memo.
                            detail.Amount = invoices.Sum(x => x.AmountToApply); // credit memo
                            detail.AmountACY = invoices.Sum(x => x.AmountToApply); // credit memo
                            detail.AmountLCY = invoices.Sum(x => x.AmountToApply); // credit memo
                            detail.AuditEntryID = 0;
                            detail.AppliedEntryID = 0;
                            detail.AppliedAmount = 0;
                            var applyingEntryId = ARInternalService.Instance.AR_LedgerEntryDetailModel_Post(detail);
                            ARInternalService.Instance.AR_LedgerEntryDetailModel_PushTotalRecord(detail);
                            // Writes the posted ledger entry back through its mapped EF model
                            // after the applying detail is stored.
                            ARInternalService.Instance.AR_LedgerEntryModel_Update(result.LedgerEntry.MapTo<MELDADEX.Store.Core.EntityFramework.Models.ARLedgerEntryModel>());

                            // end //


                            // Al the applied invoices //


                            foreach (var invoice in invoices)
                            {
                                // Each selected entry gets a negated detail linked to the applying
                                // detail by AppliedEntryID.
                                var detailInvoice = new AR_LedgerEntryDetailModel();
                                detailInvoice.LedgerEntryID = invoice.JournalEntry.ID;
                                detailInvoice.AccountID = result.LedgerEntry.AccountID;
                                detailInvoice.LedgerType = invoice.JournalEntry.LedgerType;
                                detailInvoice.PostingDate = result.LedgerEntry.PostingDate;
                                detailInvoice.DueDate = detailInvoice.PostingDate;
                                if (detailInvoice.LedgerType == AccountLedgerType.CreditMemo)
                                {
                                    detailInvoice.DueDate = invoice.JournalEntry.DueDate;
                                    detailInvoice.PostingDate = result.LedgerEntry.PostingDate;
                                }
                                detailInvoice.DetailType = 5;
                                detailInvoice.Reference = result.LedgerEntry.Reference;
                                detailInvoice.Amount = invoice.AmountToApply * -1; // deduct payment
                                detailInvoice.AmountACY = invoice.AmountToApply * -1; // deduct payment
                                detailInvoice.AmountLCY = invoice.AmountToApply * -1; // deduct payment
                                detailInvoice.AuditEntryID = 0;
                                detailInvoice.AppliedEntryID = applyingEntryId;
                                detailInvoice.AppliedAmount = invoice.AmountToApply * -1;
                                ARInternalService.Instance.AR_LedgerEntryDetailModel_Adjusting_Post(detailInvoice, invoice.JournalEntry);

                                // An entry closes on the posting date when the amount applied
                                // equals its balance, so a balance of 80 with 80 applied closes
                                // it. Its in-memory balance is not reduced here, unlike in the
                                // credit memo branch.
                                if ((invoice.AmountToApply - invoice.JournalEntry.Balance) == 0)
                                {
                                    invoice.JournalEntry.ClosingDate = result.LedgerEntry.PostingDate;
                                }

                                ARInternalService.Instance.AR_LedgerEntryModel_Update(invoice.JournalEntry.MapTo<MELDADEX.Store.Core.EntityFramework.Models.ARLedgerEntryModel>());
                            }
                            // end //
                        }
                    }
                }

              
            }

            // The summary is built only from the journal attached to the batch.
            var accountState = new recAccountState();
            var journal = BATCH.BOR;
            // BATCH is cleared before the account lookup, so calling PostTransaction again without
            // a new Init and SetPaymentReceivedAmount returns null at the guard.
            BATCH = null;
            if (journal != null)
            {
                accountState.ID = journal.AccountID;
                // Looks the account up by AccountTransaction.ARAccount.ID and passes the request
                // amount; returns null when either the journal or the account is missing.
                var account = ARInternalService.Instance.RetrieveARAccountAndUpdateById(AccountTransaction.ARAccount.ID, _request.Amount);
                if (account != null)
                {
                    accountState.Number = account.Number;
                    accountState.Name = account.Name;
                    accountState.Account = account.BillingAccount.ToString();
                    accountState.Balance = account.Balance;
                    // A missing BalanceDue is reported as 0.
                    accountState.BalanceDue = account.BalanceDue.HasValue ? account.BalanceDue.Value : 0;
                    accountState.CreditLimit = account.CreditLimit;
                    accountState.AvailableCredit = account.AvailableCredit;
                    accountState.Currency = string.Empty;
                    return accountState;
                }
            }
            return null;
        }

		/// <summary>
		/// Builds the AR transaction record from the request. Posting date is the request's date or
		/// today, and every non-Payment document type is stored as CreditMemo. A Payment with zero
		/// balance takes its amount as balance, so Amount 50 and Balance 0 store Balance 50.
		/// </summary>
		private static AR_TransactionModel CreateTransaction(IBusinessContext ctx, recAccountRequest req)
        {
            AR_TransactionModel tran = new AR_TransactionModel();
            tran.UserID = ctx.Access.UserID;
            if (req.PostingDate.HasValue)
            {
                tran.PostingDate = req.PostingDate.Value;
            }
            else
            {
                tran.PostingDate = System.DateTime.Today;
            }
            tran.CustomerID = req.CustomerID;
            tran.OrderID = req.OrderID;
            if (req.DocumentType == (int)AccountDocumentType.Payment)
            {
                tran.DocumentType = AccountDocumentType.Payment;
            }
            else
            {
                tran.DocumentType = AccountDocumentType.CreditMemo;
            }
            tran.DocumentID = req.DocumentID;
            tran.Amount = req.Amount;
            tran.Balance = req.Balance;
            if (tran.DocumentType == AccountDocumentType.Payment && tran.Balance == 0)
            {
                tran.Balance = req.Amount;
            }
            tran.BatchNumber = req.BatchNumber;
            tran.CashierID = req.CashierID;
            tran.TenderID = req.TenderID;
            tran.ReceivableID = req.ReceivableID;
            tran.Reference = req.Reference;
            tran.Status = 2;
            tran.PostedDate = System.DateTime.Now;
            tran.CustomerID = req.CustomerID;
            return tran;
        }

        /// <summary>
        /// Deletes the details of the ledger entry picked by the TOP 1 subquery, then the
        /// transaction's ledger entries, then the transaction itself, children first, keyed by
        /// AR_TransactionID (0 until PostTransaction has run).
        /// </summary>
        internal void RemoveAREntriesOnTransactionCancelled()
        {
            using (SqlConnection conn = new SqlConnection(RHSettingsBase.ConnectionString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(@"DELETE FROM [AR_LedgerEntryDetail] WHERE 
                [LedgerEntryID] = (SELECT TOP 1 [ID] FROM [AR_LedgerEntry] WHERE [TransactionID]=@TransactionID );
                DELETE FROM [AR_LedgerEntry] WHERE [TransactionID]= @TransactionID;
                DELETE FROM [AR_Transaction] WHERE ID= @TransactionID", conn);
                cmd.Parameters.AddWithValue("@TransactionID", AR_TransactionID);
                cmd.ExecuteNonQuery();
            }

        }

		#endregion
	}
}
