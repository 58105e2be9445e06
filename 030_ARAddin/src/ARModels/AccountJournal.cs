/*
 * Builds a journal line from a ledger entry batch and exposes the linked customer and account data
 * for display and credit checks. Init creates a fresh instance and fills it through InitByBatch.
 * InitByBatch copies the ledger type and posting date. For direct entries it links customer,
 * account and contact when the transaction's customer is resolved, then takes the amount and a
 * rounded balance, and last sets the due date. The linked _customer and _account fields feed the
 * contact, customer and summary properties, which give null, an empty string or a default when a
 * link is missing. AdjustAmount and AdjustBalance keep the local and account currency copies in
 * step.
 */
using System;
using ARAddin.BusinessLogicLayer;
using MELDADEX.AR.AddIn;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.ComponentModel;
using System.Data.SqlTypes;

namespace ARAddin.ARModels
{
    public partial class AccountJournal : AR_LedgerEntryModel
    {
        #region Members

        /// <summary>
        /// Holds the lowest date SQL Server's datetime accepts, set in the constructor; InitByBatch
        /// copies a batch posting date only if it is at or after this, so an earlier date leaves
        /// PostingDate at its default.
        /// </summary>
        private DateTime _mpd;

        #region navigation properties

        private AccountJournal _parent;
        private AR_LedgerEntryModel _batch;
        private CustomerAccountModel _customer;

        private AccountModel _account;
        private ARAccountLinkModel _rmsContact;
        private ARAccountLinkModel _accountLink;
        private bool _indirect;
        private bool _custview;

        #endregion // navigation properties

        #endregion // Members

        #region Properties

        /// <summary>
        /// Reading gives the magnitude of Amount. Writing takes the sign from LedgerType: setting
        /// 25 on a payment or refund stores Amount -25, and on any other type +25. The getter
        /// returns 25 in both cases.
        /// </summary>
        public decimal AmountABS
        {
            get { return Math.Abs(Amount); }
            set
            {
                if (LedgerType == AccountLedgerType.Payment ||
                    LedgerType == AccountLedgerType.Refund)
                    Amount = -Math.Abs(value); // negative
                else
                    Amount = Math.Abs(value); // positive
            }
        }

        public decimal BalanceABS
        {
            get { return Math.Abs(Balance); }
        }

        public AccountApplicationMethod ApplicationMethod { get; set; }

        public AccountLinkType LinkType { get; set; }

        public int LinkID { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Balance in the entry's own terms; AdjustBalance rounds it and copies it into BalanceLCY
        /// and BalanceACY.
        /// </summary>
        public decimal Balance { get; set; }

        /// <summary>
        /// Read-only; its value is fixed by InitByBatch.
        /// </summary>
        public bool Indirect
        {
            get { return _indirect; }
        }

        public AccountCreditLimitCheck CreditLimitCheck
        {
            get
            {
                // Example: CustomerID 5 with AccountID 9 reads the setting stored on _account.
                // Equal IDs, or a null _account through the ?? fallback, give Account.
                var credlimitcheck = AccountCreditLimitCheck.Account;

                // default check is based on account,
                // if customer is different than account then 
                // use settings in the Account table
                if (CustomerID != AccountID)
                    credlimitcheck = (AccountCreditLimitCheck) (_account?.CreditLimitCheck ??
                                                                (int) AccountCreditLimitCheck.Account);

                return credlimitcheck;
            }
        }

        public string RmsContactCode
        {
            // Unlike the other contact properties, this returns an empty string rather than null
            // when no account is linked.
            get { return _account == null ? string.Empty : _account.Number; }
        }

        public string RmsContactName
        {
            get { return _account?.FirstName; }
        }

        public string RmsContactCompany
        {
            get { return _account?.Company; }
        }

        public string RmsContactFullName
        {
            // Joins first and last name with one space; it is null only when no account is linked.
            get { return _account == null ? null : _account.FirstName + " " + _account.LastName; }
        }

        public string RmsContactAddress1
        {
            get { return _account?.Address1; }
        }

        public string RmsContactAddress2
        {
            get { return _account?.Address2; }
        }

        public string RmsContactCity
        {
            get { return _account?.City; }
        }

        public string RmsContactState
        {
            get { return _account?.State; }
        }

        public string RmsContactZip
        {
            get { return _account?.Zip; }
        }

        public string RmsContactCountry
        {
            get { return _account?.Country; }
        }

        public string RmsContactPhone
        {
            get { return _account?.PhoneNumber; }
        }

        public string RmsContactMobile
        {
            get { return _account?.PhoneNumber; }
        }

        public string RmsContactFax
        {
            get { return _account?.FaxNumber; }
        }

        public string RmsContactEMail
        {
            get { return _account?.EMail; }
        }

        public string RmsContactHomePage
        {
            get { return _account?.HomePage; }
        }


        public string CustomerName
        {
            get { return _customer?.FirstName; }
        }

        public string CustomerCompany
        {
            get { return _customer?.Company; }
        }

        public string CustomerFullName
        {
            get { return _customer == null ? null : _customer.FirstName + " " + _customer.LastName; }
        }

        public string CustomerAddressLine1
        {
            get { return _customer?.Address; }
        }

        public string CustomerAddressLine2
        {
            get { return _customer?.Address2; }
        }

        public string CustomerAddressCity
        {
            get { return _customer?.City; }
        }

        public string CustomerAddressState
        {
            get { return _customer?.State; }
        }

        public string CustomerAddressZip
        {
            get { return _customer?.Zip; }
        }
        public string CustomerAddressCountry
        {
            get { return _customer?.Country; }
        }

        public string CustomerAddressPhone
        {
            get { return _customer?.PhoneNumber; }
        }

        public string CustomerAddressMobile
        {
            get { return _customer?.PhoneNumber; }
        }

        public string CustomerAddressFax
        {
            get { return _customer?.FaxNumber; }
        }

        public string CustomerAddressEMail
        {
            get { return _customer?.EmailAddress; }
        }
        public string CustomerAddressHomePage
        {
            // Carries no address data: an empty string when a customer is linked, null when not.
            get { return _customer != null ? "" : null; }
        }

        public string CustomerCode
        {
            get { return _customer?.AccountNumber; }
        }
        #endregion
        
        public AccountStatus SummaryStatus
        {
            get
            {
                // Both links are required; if either is missing the result is All rather than a
                // status read from the account.
                return _customer == null || _account == null
                    ? AccountStatus.All
                    : (AccountStatus) _account.Status;
            }
        }

        public DateTime? SummaryClosingDate => _account?.ClosingDate;

        public decimal? SummaryBalanceDue => _account?.BalanceDue;

        public decimal? SummaryBalance => _account?.Balance;

        /// <summary>
        /// Uses the account branch of GetCreditLimit, so it is null unless both customer and
        /// account are linked.
        /// </summary>
        public decimal? SummaryCreditLimit => GetCreditLimit();

        public decimal? SummaryAvailableCredit => AccountAvailableCredit;

        public PaymentProfileType PaymentProfileType { get; set; }

        /// <summary>
        /// Returns null when either link is missing. Because credlimitcheck is fixed to Account
        /// here, the customer branch yields null and the account branch yields
        /// _account.CreditLimit.
        /// </summary>
        private decimal? GetCreditLimit(bool customer = false)
        {
            if (_customer == null || _account == null)
                return null;

            var credlimitcheck = AccountCreditLimitCheck.Account;

            if (customer)
                return credlimitcheck == AccountCreditLimitCheck.Account ? null : (decimal?) _customer.CreditLimit;

            return credlimitcheck == AccountCreditLimitCheck.Customer ? null : (decimal?) _account.CreditLimit;
        }

        public decimal? AccountAvailableCredit
        {
            get
            {
                var limit = GetCreditLimit(false);
                // Example: AvailableCredit 500 and BalanceACY 120 give 380. The null check on
                // limit also ensures _account is set before it is read.
                return limit == null ? null : (decimal?) (_account.AvailableCredit - BalanceACY);
            }
        }

        public decimal? CustomerAvailableCredit
        {
            get
            {
                // GetCreditLimit(true) returns null whether or not both links are set, so this
                // property evaluates to null.
                var limit = GetCreditLimit(true);
                return limit == null
                    ? null
                    : (decimal?) (_customer.CustomerAvailableCredit - BalanceACY);
            }
        }

        #region Methods

        /// <summary>
        /// Rounds to two places with midpoints going to the even digit (2.345 becomes 2.34, 10.456
        /// becomes 10.46), then writes that value to Amount, AmountLCY and AmountACY so the three
        /// match.
        /// </summary>
        public void AdjustAmount(decimal value)
        {
            Amount = Math.Round(value, 2);
            AmountLCY = Amount;
            AmountACY = Amount;
        }

        /// <summary>
        /// Same rounding and mirroring as AdjustAmount, applied to Balance, BalanceLCY and
        /// BalanceACY.
        /// </summary>
        public void AdjustBalance(decimal value)
        {
            Balance = Math.Round(value, 2);
            BalanceLCY = Balance;
            BalanceACY = Balance;
        }

        /// <summary>
        /// Leaves the instance it is called on unchanged; the caller must use the returned new
        /// AccountJournal, which InitByBatch has filled. A null batch throws ArgumentNullException.
        /// </summary>
        public AccountJournal Init(AR_LedgerEntryModel aR_LedgerEntryModel, bool indirect)
        {
            if (aR_LedgerEntryModel == null)
                throw new ArgumentNullException("batch");

            var accountJournal = new AccountJournal();
            accountJournal.InitByBatch(aR_LedgerEntryModel, indirect);
            return accountJournal;
        }

        #region init methods
        /// <summary>
        /// Order matters here. Ledger type, posting date and the account link must be set before
        /// CalculateDueDate, which reads all three.
        /// </summary>
        private void InitByBatch(AR_LedgerEntryModel batch, bool indirect)
        {
            if (batch == null)
                throw new ArgumentNullException(nameof(batch));

            LedgerType = batch.LedgerType;
            
            if (batch.PostingDate >= _mpd) PostingDate = batch.PostingDate;

            #region
            _batch = batch;
            _indirect = indirect;

            // Indirect entries skip this whole block, so they get no customer, account, amount or
            // balance here.
            if (!indirect)
            {
                // Without a resolved customer the links stay null, but the amount and balance
                // below are still copied.
                if (batch.TRAN.CustomerResolved)
                {
                    _customer = batch.TRAN.Customer;
                    _account = batch.TRAN.ARAccount;
                    _rmsContact = batch.TRAN.RmsContact;

                    // These IDs come from the linked models; CreditLimitCheck compares them later.
                    CustomerID = _customer.Id;
                    AccountID = _account.ID;
                    ApplicationMethod = (AccountApplicationMethod) _account.ApplicationMethod;
                    LinkType = batch.TRAN.LinkType;
                    LinkID = batch.TRAN.LinkID;
                }

                Amount = batch.TRAN.Amount;
                // Example: a transaction balance of 100.004 and an AmountIndirect of 30 give
                // 70.004. AdjustBalance rounds that to 70.00 and copies it into the LCY and ACY
                // balances.
                Balance = batch.TRAN.Balance - batch.AmountIndirect;
                AdjustBalance(Balance);
            }

            #endregion

            // Runs after the link step so invoices can use _account. When no customer was resolved
            // or the entry is indirect, _account is still null here.
            CalculateDueDate();

            // Reset on every init, whatever the batch holds.
            PaymentProfileType = PaymentProfileType.Undefined;
        }

        private void CalculateDueDate()
        {
            // Only invoices get a due date computed by ARInternalService from _account and
            // PostingDate; every other ledger type is due on its posting date.
            if (LedgerType == AccountLedgerType.Invoice)
                DueDate = ARInternalService.Instance.CalculateDueDate(_account, PostingDate);
            else
                DueDate = PostingDate;
        }
        #endregion

        #endregion // Methods

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountJournal"/> class.
        /// </summary>
        public AccountJournal()
        {
            var minDate = SqlDateTime.MinValue;
            _mpd = minDate.Value;
        }

        #endregion // Construction
    }

}
