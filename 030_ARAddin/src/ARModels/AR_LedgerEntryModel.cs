/*
 * Builds one accounts-receivable ledger entry from a transaction and posts it, together with the
 * detail rows that apply it against older open entries of the same account. The transaction
 * constructor sets a provisional ledger type and posting date. BOR must be assigned before Post,
 * because Post copies nearly every header field from it. With no payment and a nonzero amount,
 * Post picks the entries to settle, either oldest first (FIFO) or from the user's applying list,
 * and rewrites each picked entry's Balance to the portion applied. It then stores the entry
 * through ARInternalService and writes one summary detail, one detail per settled entry and
 * finally a base detail for the entry itself.
 */
using ARAddin.BusinessLogicLayer;
using ARAddin.Model;
using MELDADEX.AR.AddIn;
using MELDADEX.AR.DB;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Extensions;
using MELDADEX.Store.Core.EntityFramework.Models;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlTypes;
using System.Linq;

namespace ARAddin.ARModels
{
  /// <summary>
  /// Ledger entry model that holds its source transaction (TRAN), the journal it produces (JOURNAL)
  /// and the detail rows posted for it (List).
  /// </summary>
  public class AR_LedgerEntryModel : ARLedgerEntryModel
  {
    /// <summary>
    /// Backs BOR, the journal whose values Post copies into this entry.
    /// </summary>
    private AccountJournal _bor;
    private List<AR_LedgerEntryDetailModel> _list;
    private Decimal _amtind;
    private bool _indirect;

    /// <summary>
    /// Calls this(), so GUID and List are first set by the parameterless constructor and then
    /// replaced here.
    /// </summary>
    public AR_LedgerEntryModel(AR_TransactionModel accountTransaction)
      : this()
    {
      this.TRAN = accountTransaction;
      this.JOURNAL = new AccountJournal();
      this._list = new List<AR_LedgerEntryDetailModel>();
      this._amtind = 0M;
      this.GUID = Guid.NewGuid().ToString();
      // Posting dates earlier than SqlDateTime.MinValue (1753-01-01) are raised to it, since SQL
      // Server datetime columns cannot hold earlier values.
      this.PostingDate = this.TRAN.PostingDate < SqlDateTime.MinValue.Value ? SqlDateTime.MinValue.Value : this.TRAN.PostingDate;
      // Provisional ledger type by document type and sign. A CR with amount -20 becomes
      // PaymentApplication, and a CR with 20 becomes OnAccountCreditRefund. Any other type with 0
      // or more is an AccountCharge, and below 0 a RefundOnAccount. Post reads this value once for
      // the due date before replacing it with BOR's.
      if (this.TRAN.DocumentType == MELDADEX.Store.Core.EntityFramework.Enums.AccountDocumentType.CR)
        this.LedgerType = this.TRAN.Amount <= 0M ? AccountLedgerType.PaymentApplication : AccountLedgerType.OnAccountCreditRefund;
      else
        this.LedgerType = this.TRAN.Amount >= 0M ? AccountLedgerType.AccountCharge : AccountLedgerType.RefundOnAccount;
    }

    public ObservableCollection<InvoiceEntry> Invoices { get; set; } = new ObservableCollection<InvoiceEntry>();

    public ObservableCollection<ApplyInvoiceEntry> ApplyingInvoiceList { get; set; } = new ObservableCollection<ApplyInvoiceEntry>();

    /// <summary>
    /// Leaves TRAN and JOURNAL null. Balance and Create read them, so both need the transaction
    /// constructor.
    /// </summary>
    public AR_LedgerEntryModel()
    {
      this.GUID = Guid.NewGuid().ToString();
      this.List = new List<AR_LedgerEntryDetailModel>();
    }

    public AR_TransactionModel TRAN { get; }

    public AccountJournal JOURNAL { get; }

    public bool Indirect
    {
      get => this._indirect;
      internal set => this._indirect = value;
    }

    public Decimal AmountIndirect => this._amtind;

    /// <summary>
    /// Outstanding amount, the transaction's balance less the indirect amount. Post uses it to
    /// decide whether the entry closes on its posting date.
    /// </summary>
    public Decimal Balance => this.TRAN.Balance - this._amtind;

    public AccountJournal BOR
    {
      get => this._bor;
      set => this._bor = value;
    }

    public string GUID { get; internal set; }

    public List<AR_LedgerEntryDetailModel> List
    {
      get => this._list;
      internal set => this._list = value;
    }

    public List<AccountJournalEntry> EntryList { get; set; }

    public void Calculate() => this.TotalChanged();

    internal void TotalChanged() => this.CalculateTotal();

    private void CalculateTotal()
    {
    }

    /// <summary>
    /// Delegates to JOURNAL.Init, passing this model and the indirect flag.
    /// </summary>
    public AccountJournal Create(bool indirect) => this.JOURNAL.Init(this, indirect);

    /// <summary>
    /// Requires BOR to be set. When a payment is given and the amount is 0, nothing is stored and
    /// the result's LedgerEntry is null. Otherwise the entry is stored, and its ID, base detail and
    /// List are filled in.
    /// </summary>
    public PostingResult Post(
      int tranID,
      MELDADEX.AR.DB.AccountDocumentType doctype,
      int documentID,
      string reference,
      int storeId,
      AccountTranBaseModel accountTranBaseModel,
      PaymentModel payment = null,
      ITransaction transaction = null)
    {
      bool hasPayment = payment != null;
      PostingResult postingResult = new PostingResult();
      // CC is stored as CR, while CM and DM keep their names. Any other document type leaves
      // DocumentType as it was.
      switch (doctype)
      {
        case MELDADEX.AR.DB.AccountDocumentType.CC:
          this.DocumentType = MELDADEX.Store.Core.EntityFramework.Enums.AccountDocumentType.CR;
          break;
        case MELDADEX.AR.DB.AccountDocumentType.CM:
          this.DocumentType = MELDADEX.Store.Core.EntityFramework.Enums.AccountDocumentType.CM;
          break;
        case MELDADEX.AR.DB.AccountDocumentType.DM:
          this.DocumentType = MELDADEX.Store.Core.EntityFramework.Enums.AccountDocumentType.DM;
          break;
      }
      this.DocumentID = documentID;
      this.Reference = reference;
      this.TransactionID = tranID;
      // AccountID and CustomerID both come from BOR.AccountID, while LinkID comes from
      // BOR.CustomerID.
      this.AccountID = this.BOR.AccountID;
      this.CustomerID = this.BOR.AccountID;
      this.StoreID = storeId;
      this.LinkID = this.BOR.CustomerID;
      this.LinkType = (int)this.BOR.LinkType;
      this.AuditEntryID = this.BOR.AuditEntryID;
      this.PostingDate = this.BOR.PostingDate;
      this.DueDate = this.BOR.PostingDate;
      // This test runs before LedgerType is overwritten below, so the due date follows the
      // constructor's ledger type. Only an AccountCharge takes BOR's DueDate, and other types fall
      // due on the posting date.
      if (this.LedgerType == AccountLedgerType.AccountCharge)
        this.DueDate = this.BOR.DueDate;
      this.LedgerType = this.BOR.LedgerType;
      this.Description = this.BOR.Description ?? "";
      this.CurrencyFactor = this.BOR.CurrencyFactor;
      this.ExtReference = reference;
      this.Comment = this.BOR.Comment;
      this.Amount = this.BOR.Amount;
      // AmountACY and AmountLCY are read after AdjustAmount, so they carry whatever that call
      // leaves on BOR.
      this.BOR.AdjustAmount(this.BOR.Amount);
      this.AmountACY = this.BOR.AmountACY;
      this.AmountLCY = this.BOR.AmountLCY;
      this.Positive = this.Amount >= 0M;
      // An entry with nothing outstanding is closed on its posting date, except CC documents,
      // which are stored as CR.
      if (this.Balance == 0M && doctype != MELDADEX.AR.DB.AccountDocumentType.CC)
        this.ClosingDate = new DateTime?(this.PostingDate);
      // Entries this posting settles. Each gets its Balance rewritten to the portion applied, with
      // the previous value kept in OriginalBalance.
      List<AccountJournalEntry> accountJournalEntryList1 = new List<AccountJournalEntry>();
      // Signed sum applied against those entries. It becomes the amount of the summary detail.
      Decimal appliedTotal = 0M;
      // Application runs only without a payment, and a zero amount applies nothing.
      if (!hasPayment && this.Amount < 0M)
      {
        if (accountTranBaseModel.AccountBO.ApplicationMethod == AccountApplicationMethod.FIFO)
        {
          List<AccountJournalEntry> journalEntryList = ARInternalService.Instance.AR_LedgerEntryModel_GetList(this.AccountID);
          if (journalEntryList != null && journalEntryList.Any())
          {
            // Only positive account charges are settled, oldest posting date first.
            List<AccountJournalEntry> list = journalEntryList.Where(x => x.Amount > 0M && x.LedgerType == AccountLedgerType.AccountCharge).OrderBy(x => x.PostingDate).ToList();
            // When a transaction is recalled, only the charge whose DocumentID equals the recalled
            // transaction number is considered.
            if (transaction != null && transaction.RecallType == RecallType.TRANSACTION && transaction.RecallTransaction != null)
              list = list.Where(x => x.DocumentID == transaction.RecallTransaction.TransactionNumber).ToList();
            var remaining = this.Amount;
            foreach (AccountJournalEntry accountJournalEntry in list)
            {
              if (remaining == 0M)
                break;
              // The balance before application is kept, so the closing check after posting can
              // tell a full settlement from a partial one.
              accountJournalEntry.OriginalBalance = accountJournalEntry.Balance;
              
              // Example: for an amount of -150 against charges of 100 and 80, the first is taken
              // whole and leaves -50. The second gets Balance 50, and appliedTotal becomes 150.
              if (-remaining >= accountJournalEntry.Balance)
              {
                remaining += accountJournalEntry.Balance;
                accountJournalEntryList1.Add(accountJournalEntry);
              }
              else
              {
                accountJournalEntry.Balance = -remaining;
                accountJournalEntryList1.Add(accountJournalEntry);
                remaining = 0M;
              }
            }
            if (this.Amount != remaining)
            {
              // appliedTotal is the total applied, positive for a negative amount.
              appliedTotal = remaining - this.Amount;
              // The whole negative amount was used, so this entry closes now.
              if (remaining == 0M)
                this.ClosingDate = new DateTime?(DateTime.Now);
            }
          }
        }
        else if (accountTranBaseModel.AccountBO.ApplicationMethod == AccountApplicationMethod.APPLYING_METHOD && accountTranBaseModel.AccountBO.ApplyingInvoiceList != null)
        {
          // Entries come from the user's applying list, and rows whose AmountToApply is 0 are
          // skipped.
          if (accountTranBaseModel.AccountBO.ApplyingInvoiceList.Any(x => x.AmountToApply != Decimal.Zero))
          {
            foreach (ApplyInvoiceEntry applyInvoiceEntry in accountTranBaseModel.AccountBO.ApplyingInvoiceList.Where(x => x.AmountToApply != Decimal.Zero))
            {
              AccountJournalEntry journalEntry;
              (journalEntry = applyInvoiceEntry.JournalEntry).AmountToApply = new Decimal?(applyInvoiceEntry.AmountToApply);
              
              journalEntry.OriginalBalance = journalEntry.Balance;
              // The entry's Balance becomes the amount to apply, so the detail written for it
              // later is exactly that amount with its sign flipped.
              journalEntry.Balance = journalEntry.AmountToApply.GetValueOrDefault();
              accountJournalEntryList1.Add(journalEntry);
            }
            // appliedTotal is filled only when the amount differs from ApplyingInvoices_Balance.
            // Otherwise it stays 0, while the collected entries are still posted.
            if (this.Amount != accountTranBaseModel.ApplyingInvoices_Balance)
            {
              appliedTotal = accountTranBaseModel.AccountBO.ApplyingInvoiceList.Sum(x => x.AmountToApply);
              if (accountTranBaseModel.ApplyingInvoices_Balance == 0M)
                this.ClosingDate = new DateTime?(DateTime.Now);
            }
          }
        }
      }
      else if (!hasPayment && this.Amount > 0M)
      {
        if (accountTranBaseModel.AccountBO.ApplicationMethod == AccountApplicationMethod.FIFO)
        {
          List<AccountJournalEntry> accountJournalEntryList2 = ARInternalService.Instance.AR_LedgerEntryModel_GetList(this.AccountID);
          if (accountJournalEntryList2 != null && accountJournalEntryList2.Any())
          {
            // Credits are refunds or payment applications with a negative amount or balance,
            // settled oldest first.
            List<AccountJournalEntry> list = accountJournalEntryList2.Where(x => (x.Amount < 0M || x.Balance < 0M) && (x.LedgerType == AccountLedgerType.RefundOnAccount || x.LedgerType == AccountLedgerType.PaymentApplication)).OrderBy(x => x.PostingDate).ToList();
            if (list.Any())
            {
              Decimal amount = this.Amount;
              foreach (AccountJournalEntry accountJournalEntry in list)
              {
                if (amount == 0M)
                  break;
                accountJournalEntry.OriginalBalance = accountJournalEntry.Balance;
                // Example: for an amount of 70 against credits of -50 and -40, the first is used
                // whole and leaves 20. The second gets Balance -20, and appliedTotal becomes -70.
                if (-accountJournalEntry.Balance >= amount)
                {
                  // The credit covers what is left, so only -amount of it is used. A credit of -40
                  // against a remaining 20 gets Balance -20.
                  accountJournalEntry.Balance = -amount;
                  accountJournalEntryList1.Add(accountJournalEntry);
                  amount = 0M;
                }
                else if (-accountJournalEntry.Balance <= amount)
                {
                  // Adding the negative balance lowers what is left, and the credit is used whole.
                  amount += accountJournalEntry.Balance;
                  accountJournalEntry.Balance = accountJournalEntry.Balance;
                  accountJournalEntryList1.Add(accountJournalEntry);
                }
              }
              if (this.Amount != amount)
              {
                // The result is negative when credits were used: 0 - 70 gives -70.
                appliedTotal = amount - this.Amount;
                if (amount == 0M)
                  this.ClosingDate = new DateTime?(DateTime.Now);
              }
            }
          }
        }
        else if (accountTranBaseModel.AccountBO.ApplicationMethod == AccountApplicationMethod.APPLYING_METHOD && accountTranBaseModel.AccountBO.ApplyingInvoiceList != null)
        {
          // Works as the applying branch for negative amounts does. The listed amounts replace
          // each entry's Balance, and their sum becomes appliedTotal.
          if (accountTranBaseModel.AccountBO.ApplyingInvoiceList.Any(x => x.AmountToApply != Decimal.Zero))
          {
            foreach (ApplyInvoiceEntry applyInvoiceEntry in accountTranBaseModel.AccountBO.ApplyingInvoiceList.Where(x => x.AmountToApply != Decimal.Zero))
            {
              AccountJournalEntry journalEntry;
              (journalEntry = applyInvoiceEntry.JournalEntry).AmountToApply = new Decimal?(applyInvoiceEntry.AmountToApply);
              
              journalEntry.OriginalBalance = journalEntry.Balance;
              journalEntry.Balance = journalEntry.AmountToApply.GetValueOrDefault();
              accountJournalEntryList1.Add(journalEntry);
            }
            if (this.Amount != accountTranBaseModel.ApplyingInvoices_Balance)
            {
              appliedTotal = accountTranBaseModel.AccountBO.ApplyingInvoiceList.Sum(x => x.AmountToApply);
              if (accountTranBaseModel.ApplyingInvoices_Balance == 0M)
                this.ClosingDate = new DateTime?(DateTime.Now);
            }
          }
        }
      }
      if (hasPayment)
      {
        // A payment with nothing to post returns without storing anything.
        if (this.Amount == 0M)
        {
          postingResult.LedgerEntry = null;
          return postingResult;
        }
        // A paid entry is closed now, unless overpayment is allowed or more was entered than
        // applied, either of which keeps it open.
        this.ClosingDate = new DateTime?(DateTime.Now);
        if (payment.IsAllowingOverPayment)
          this.ClosingDate = new DateTime?();
        if (payment.AmountEntered > payment.AmountApplied)
          this.ClosingDate = new DateTime?();
      }
      // The entry must be stored first, because its new ID becomes the LedgerEntryID of the
      // summary and base details.
      int ledgerEntryId = ARInternalService.Instance.AR_LedgerEntryModel_Post(this);
      
      this.ID = ledgerEntryId;
      
      postingResult.LedgerEntry = this;
      if (accountJournalEntryList1 != null && accountJournalEntryList1.Any())
      {
        // Summary detail (DetailType 5) on the new entry for the total applied. Its ID links each
        // per-entry detail below, and its LedgerType is always AccountCharge.
        AR_LedgerEntryDetailModel entity1 = new AR_LedgerEntryDetailModel();
        entity1.LedgerEntryID = postingResult.LedgerEntry.ID;
        entity1.AccountID = postingResult.LedgerEntry.AccountID;
        entity1.LedgerType = AccountLedgerType.AccountCharge;
        entity1.PostingDate = postingResult.LedgerEntry.PostingDate;
        entity1.DueDate = postingResult.LedgerEntry.DueDate;
        entity1.DetailType = 5;
        entity1.Reference = postingResult.LedgerEntry.Reference;
        entity1.Amount = appliedTotal;
        entity1.AmountACY = appliedTotal;
        entity1.AmountLCY = appliedTotal;
        entity1.AuditEntryID = 0;
        entity1.AppliedEntryID = 0;
        entity1.AppliedAmount = 0M;
        int detailId = ARInternalService.Instance.AR_LedgerEntryDetailModel_Post(entity1);
        ARInternalService.Instance.AR_LedgerEntryDetailModel_PushTotalRecord(entity1);
        ARInternalService.Instance.AR_LedgerEntryModel_Update(postingResult.LedgerEntry.MapTo<ARLedgerEntryModel>());
        foreach (AccountJournalEntry existingEntry in accountJournalEntryList1)
        {
          AR_LedgerEntryDetailModel entity2 = new AR_LedgerEntryDetailModel();
          // This detail belongs to the settled entry, not the new one, and carries the portion
          // applied with its sign flipped.
          entity2.LedgerEntryID = existingEntry.ID;
          entity2.AccountID = postingResult.LedgerEntry.AccountID;
          entity2.LedgerType = existingEntry.LedgerType;
          entity2.DueDate = existingEntry.DueDate;
          entity2.PostingDate = postingResult.LedgerEntry.PostingDate;
          entity2.DetailType = 5;
          entity2.Reference = postingResult.LedgerEntry.Reference;
          entity2.Amount = existingEntry.Balance * Decimal.MinusOne;
          entity2.AmountACY = existingEntry.Balance * Decimal.MinusOne;
          entity2.AmountLCY = existingEntry.Balance * Decimal.MinusOne;
          entity2.AuditEntryID = 0;
          // AppliedEntryID ties this row to the summary detail posted above.
          entity2.AppliedEntryID = detailId;
          entity2.AppliedAmount = existingEntry.Balance * Decimal.MinusOne;
          ARInternalService.Instance.AR_LedgerEntryDetailModel_Adjusting_Post(entity2, existingEntry);
          // Closes the settled entry when the portion applied equals its old balance. An original
          // of 100 with Balance left at 100 gives 100 + -100 = 0 and closes. An original of 80
          // with Balance set to 50 gives 30 and stays open.
          if (existingEntry.OriginalBalance + entity2.Amount == 0M)
            existingEntry.ClosingDate = new DateTime?(postingResult.LedgerEntry.PostingDate);
          ARInternalService.Instance.AR_LedgerEntryModel_Update(existingEntry.MapTo<ARLedgerEntryModel>());
        }
      }
      // Base detail (DetailType 0) for the entry's own amount. It is written for every stored
      // entry, whether or not anything was applied.
      AR_LedgerEntryDetailModel entity3 = new AR_LedgerEntryDetailModel();
      entity3.LedgerEntryID = ledgerEntryId;
      entity3.AccountID = this.AccountID;
      entity3.LedgerType = this.LedgerType;
      entity3.PostingDate = this.PostingDate;
      entity3.DueDate = entity3.PostingDate;
      // LedgerType is BOR's at this point, so this check can differ from the one that set the
      // header's due date.
      if (entity3.LedgerType == AccountLedgerType.AccountCharge)
        entity3.DueDate = this.DueDate;
      entity3.DetailType = 0;
      entity3.Reference = this.ExtReference;
      entity3.Amount = this.Amount;
      entity3.AmountACY = this.AmountACY;
      entity3.AmountLCY = this.AmountLCY;
      entity3.AuditEntryID = this.AuditEntryID;
      entity3.AppliedEntryID = 0;
      entity3.AppliedAmount = 0M;
      AR_LedgerEntryDetailModel entity4 = entity3;
      int baseDetailId = ARInternalService.Instance.AR_LedgerEntryDetailModel_Post(entity4);
      entity4.ID = baseDetailId;
      postingResult.LedgerEntryDetail = entity4;
      // The base detail, with its new ID, is returned in the result and kept in List.
      this.List.Add(entity4);
      return postingResult;
    }
  }
}
