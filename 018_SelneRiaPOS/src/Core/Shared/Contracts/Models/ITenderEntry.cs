/*
 * Models one payment line on a transaction as a cacheable model that raises change notifications.
 * It holds the tender used, the amount in local and foreign currency, card, cheque, voucher and
 * swipe details, and links to the batch and purchase history. Amount can be set directly or
 * through ChangeAmount and ChangeAmountText. AmountInCurrentCulture, CurrencyAmount, Header and
 * several Is flags are get-only, so callers cannot set them here. Validation comes in two forms:
 * as bool results and as message strings.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;
using System;
using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
         "ITenderEntry",
        "ITenderEntry",
        "c8dda07c-db40-4312-85a1-025b6ff01680",
        true,
        false,
        "Model")]
    public interface ITenderEntry : ICacheableModel, INotifyPropertyChanged
    {
        int BatchNumber { get; set; }
        string CreditCardExpiration { get; set; }
        int OrderHistoryID { get; set; }
        int DropPayoutID { get; set; }
        int StoreID { get; set; }
        int ID { get; set; }
        int TransactionNumber { get; set; }
        int TenderID { get; set; }
        int PaymentID { get; set; }
        string Description { get; set; }
        string CreditCardNumber { get; set; }
        string CreditCardApprovalCode { get; set; }
        decimal Amount { get; set; }
        decimal RedeemVoucherAmount { get; set; }
        /// <summary>
        /// Get-only, unlike Amount. ConvertToCurrentCulture and ConvertToForeignAmount take an
        /// amount argument, so they can convert values other than this entry's own.
        /// </summary>
        decimal AmountInCurrentCulture { get; }
        string AmountText { get; set; }
        string AccountHolder { get; set; }
        decimal RoundingError { get; set; }
        decimal AmountForeign { get; set; }
        string BankNumber { get; set; }
        string SerialNumber { get; set; }
        string State { get; set; }
        string License { get; set; }
        /// <summary>
        /// Nullable, so an entry with no birth date holds null rather than DateTime.MinValue.
        /// </summary>
        DateTime? BirthDate { get; set; }
        string TransitNumber { get; set; }
        int VisaNetAuthorizationID { get; set; }
        decimal DebitSurcharge { get; set; }
        decimal CashBackSurcharge { get; set; }
        bool IsCreateNew { get; set; }
        bool IsDisabled { get; set; }
        IBatch Batch { get; set; }
        IPurchaseHistory PurchaseHistory { get; set; }
        ITender Tender { get; set; }
        /// <summary>
        /// Get-only here, whereas ITender has a settable PreventOverTendering and this entry has a
        /// settable IsOverTendering.
        /// </summary>
        bool IsPreventOverTendering { get; }
        bool IsSequentialTender { get; set; }
        bool IsOverTendering { get; set; }
        bool IsFoodStampTender { get; }
        bool IsVoucherTender { get; }
        string CurrencyAmount { get; }

        /// <summary>
        /// Both methods take a decimal, so the text is built from a number rather than parsed. They
        /// sit beside the plain Amount and AmountText setters as a second way to change the value.
        /// </summary>
        void ChangeAmountText(decimal amount);
        void ChangeAmount(decimal amount);

        /// <summary>
        /// A separate entry with the same tender and values, which the change screen negates.
        /// </summary>
        ITenderEntry Clone();
        /// <summary>
        /// Data and Data2 through Data10 are untyped string slots; this contract does not say what
        /// each one holds.
        /// </summary>
        string Data { get; set; }
        bool DoNotAllowEnterNegative { get; set; }
        bool DoNotAllowDuplicate { get; set; }
        bool IsReturnTender { get; set; }
        OpenCloseAmountTenderType OpenCloseAmountTenderType { get; set; }
        bool Swiped { get; set; }
        string Track1 { get; set; }
        string Track2 { get; set; }
        string VoucherNumber { get; set; }
        /// <summary>
        /// Each voucher balance comes as a pair: a previous and a new value, each given both
        /// plainly and in a Local form.
        /// </summary>
        decimal VoucherPreviousBalance { get; set; }
        decimal VoucherNewBalance { get; set; }
        decimal VoucherPreviousBalanceLocal { get; set; }
        decimal VoucherNewBalanceLocal { get; set; }
        IVoucher Voucher { get; set; }
        string Header { get; }
        decimal ConvertToCurrentCulture(decimal amount);
        void NotifyAll();
        /// <summary>
        /// There are two bool checks, one general and one for over-tendering.
        /// TenderEntry_CheckOptions and GetErrors give string results instead.
        /// </summary>
        bool TenderEntry_ValidateOptions();
        bool TenderEntry_ValidateOptions_IsPreventOverTendering();
        string Data2 { get; set; }
        string Data3 { get; set; }
        string Data4 { get; set; }
        string Data5 { get; set; }
        string Data6 { get; set; }
        string Data7 { get; set; }
        string Data8 { get; set; }
        string Data9 { get; set; }
        string Data10 { get; set; }
        bool IsExactAmountTender { get; set; }
        bool CanSequentialTender { get; set; }
        TenderEntryPayType PayType { get; set; }
        decimal ConvertToForeignAmount(decimal amount);
        string GetErrors();
        string TenderEntry_CheckOptions();
    }
}
