/*
 * Holds one bindable payment line: its amount, card, check, voucher and currency details, plus
 * checks on the amount as the cashier types it. Text typed into AmountText is parsed in the
 * current culture. When decimal entry isn't required, text without a separator is read as cents.
 * The result is checked against voucher and food stamp rules on the ITransaction taken from the
 * shared ServiceProvider, then stored through the Amount setter or ChangeAmount. The Amount setter
 * negates the value for return tenders that aren't exact-amount and reports each change back to
 * the transaction, while ChangeAmount only stores and notifies. OnValidate and
 * TenderEntry_CheckOptions compare the amount, converted by the tender's exchange rate, with the
 * transaction's remaining total and the tender's maximum, and record the outcome in
 * IsOverTendering.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Services;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>
    /// Inherits validation plumbing from BaseValidationModel; OnValidate is overridden so only
    /// CurrencyAmount and AmountText run the tender checks.
    /// </summary>
    public class TenderEntryModel : BaseValidationModel, ITenderEntry
    {
        /// <summary>
        /// Shared singleton used to look up the current ITransaction; the Amount and AmountText
        /// setters query it on every change, while the Transaction property caches the first
        /// result.
        /// </summary>
        private ServiceProvider serviceProvider = ServiceProvider.Instance;

        public TenderEntryModel()
        {
        }

        public int BatchNumber { get; set; }

        public string CreditCardExpiration { get; set; }

        public int OrderHistoryID { get; set; }
      
        public int DropPayoutID { get; set; }

        public int StoreID { get; set; }

        [Key]
        public int ID { get; set; }

        public int TransactionNumber { get; set; }

        public int TenderID { get; set; }

        public int PaymentID { get; set; }

        public string Description { get; set; }

        public string CreditCardNumber { get; set; }
        
        /// <summary>
        /// Falls back to Description only when a tender is set but its Header is empty; with no
        /// tender it returns an empty string, not Description.
        /// </summary>
        public string Header
        {
            get
            {
                if (this.Tender == null)
                {
                    return string.Empty;
                }

                if(string.IsNullOrEmpty(this.Tender.Header))
                {
                    return this.Description;
                }

                return this.Tender.Header;
            }
        }

        private string _creditCardApprovalCode;
        /// <summary>
        /// Any non-blank approval code disables the entry and a blank one re-enables it; IsDisabled
        /// raises its own change event only when the value actually flips.
        /// </summary>
        public string CreditCardApprovalCode
        {
            get
            {
                return this._creditCardApprovalCode;
            }
            set
            {
                this._creditCardApprovalCode = value;
                this.IsDisabled = !string.IsNullOrWhiteSpace(this._creditCardApprovalCode);
                NotifyPropertyChanged("CreditCardApprovalCode");
            }
        }

        /// <summary>
        /// Zero when no tender is set; TenderEntry_CheckOptions treats zero as no limit because it
        /// tests MaximumAmount &gt; 0.
        /// </summary>
        public decimal MaximumAmount
        {
            get
            {
                if (this.Tender == null)
                {
                    return decimal.Zero;
                }

                return this.Tender.MaximumAmount;
            }
        }

        private decimal _amount;
        public decimal Amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;

                // The negation happens on every assignment, so callers pass the unsigned amount:
                // assigning 10 stores -10, and assigning -10 would store 10.
                if (this.IsReturnTender && !this.IsExactAmountTender)
                {
                    this._amount *= -1;
                }

                // The text is rebuilt from the stored, already signed value so the display matches
                // what was kept.
                ChangeAmountText(this._amount);
                NotifyPropertyChanged("Amount");

                // These derived properties are announced because they are computed from _amount
                // and hold no state of their own.
                NotifyPropertyChanged("AmountInCurrentCulture");
                NotifyPropertyChanged("CurrencyAmount");

                // Opening and closing count entries report each change to the transaction; if the
                // service lookup doesn't return an ITransaction, no notice is sent.
                if (this.OpenCloseAmountTenderType != OpenCloseAmountTenderType.None)
                {
                    if (this.serviceProvider.GetService(typeof(ITransaction)) is ITransaction transaction)
                    {
                        if (this.OpenCloseAmountTenderType == OpenCloseAmountTenderType.Open)
                            transaction.OnOpeningAmountsEvent_TenderEntryChanged(this);
                        else if (this.OpenCloseAmountTenderType == OpenCloseAmountTenderType.Close)
                            transaction.OnClosingAmountsEvent_TenderEntryChanged(this);
                    }
                }

                if (this.IsFoodStampTender)
                {
                    // Food stamp entries make the transaction recompute its tax exemption, reached
                    // through the cached Transaction property rather than a fresh lookup.
                    this.Transaction.OnFoodstampEvent_InvokeCalculatingTaxExempt(this);
                }
            }
        }

        public decimal RedeemVoucherAmount { get; set; }

        public string CurrencyAmount
        {
            get
            {
                // A zero amount shows as an empty string rather than a formatted zero.
                if (this.Amount != decimal.Zero)
                {
                    var currencyDecimalDigits = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits.ToString();
                    // The format is built from the current thread culture's currency digit count,
                    // e.g. 2 digits gives {0:C2}; the tender's culture, when a tender is set, then
                    // supplies the symbol and separators.
                    var formatWithCurrencyDecimalDigits = ("{0:C$}").Replace("$", currencyDecimalDigits);

                    var formattedString = "";
                    if (Tender != null)
                    {
                        formattedString = string.Format(this.Tender.TenderCulture, formatWithCurrencyDecimalDigits, this.Amount);
                    }
                    else
                    {
                        formattedString = string.Format(formatWithCurrencyDecimalDigits, this.Amount);
                    }

                    return formattedString;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Rewrites the backing text without going through the AmountText setter, so none of its
        /// parsing or tender rules run; zero becomes an empty string and other values are formatted
        /// fixed-point.
        /// </summary>
        public void ChangeAmountText(decimal amount)
        {
            if (amount != decimal.Zero)
            {
                this._amountText = amount.ToString();

                var currencyDecimalDigits = Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalDigits.ToString();
                var formatWithCurrencyDecimalDigits = ("{0:F$}").Replace("$", currencyDecimalDigits);

                // Formatted from the Amount property, which both callers have already set to the
                // same value; e.g. 12.5 with 2 currency digits becomes 12.50 in the current
                // culture's separator.
                this._amountText = string.Format(formatWithCurrencyDecimalDigits, this.Amount);
            }
            else
            {
                this._amountText = string.Empty;
            }

            NotifyPropertyChanged("AmountText");
        }

        /// <summary>
        /// Stores the amount exactly as given: no sign change for return tenders and no transaction
        /// or food stamp callbacks. The AmountText setter uses it for opening and closing count
        /// entries.
        /// </summary>
        public void ChangeAmount(decimal amount)
        {
            this._amount = amount;
            ChangeAmountText(this._amount);

            NotifyPropertyChanged("Amount");

            NotifyPropertyChanged("AmountInCurrentCulture");
            NotifyPropertyChanged("CurrencyAmount");
        }

        public string Data { get; set; }

        public string Data2 { get; set; }

        public string Data3 { get; set; }

        public string Data4 { get; set; }

        public string Data5 { get; set; }


        public string Data6 { get; set; }

        public string Data7 { get; set; }

        public string Data8 { get; set; }

        public string Data9 { get; set; }

        public string Data10 { get; set; }

        /// <summary>
        /// Read only by the AmountText setter, which drops any text holding the culture's negative
        /// sign while this is set.
        /// </summary>
        public bool DoNotAllowEnterNegative { get; set; }

        public bool DoNotAllowDuplicate { get; set; }

        /// <summary>
        /// Together with IsExactAmountTender this decides the sign flip in the Amount setter and
        /// the sign of the food stamp limit.
        /// </summary>
        public bool IsReturnTender { get; set; }

        private OpenCloseAmountTenderType _openCloseAmountTenderType;
        public OpenCloseAmountTenderType OpenCloseAmountTenderType
        {
            get
            {
                return this._openCloseAmountTenderType;
            }
            set
            {
                this._openCloseAmountTenderType = value;
            }
        }

        public bool Swiped { get; set; }

        public string Track1 { get; set; }

        public string Track2 { get; set; }

        public string VoucherNumber { get; set; }

        public decimal VoucherPreviousBalance { get; set; }

        public decimal VoucherNewBalance { get; set; }

        public decimal VoucherPreviousBalanceLocal { get; set; }

        public decimal VoucherNewBalanceLocal { get; set; }

        /// <summary>
        /// The amount in local currency via ConvertToCurrentCulture; the over-tender checks use
        /// this value, not Amount.
        /// </summary>
        public decimal AmountInCurrentCulture => this.ConvertToCurrentCulture(this.Amount);

        public bool IsDefaultChangeTender { get; set; }

        /// <summary>
        /// Divides by the tender currency's exchange rate only for a foreign tender whose rate is
        /// set and is neither 0 nor 1; every other case returns the amount unchanged. For example
        /// 100 at a rate of 1.25 gives 80, cut to TenderCurrency_DecimalDigits places.
        /// </summary>
        public decimal ConvertToCurrentCulture(decimal amount)
        {
            if(amount == decimal.Zero)
            {
                return decimal.Zero;
            }

            if(this.Tender == null)
            {
                return amount;
            }

            if (this.Tender.Currency == null)
            {
                return amount;
            }

            if (!this.Tender.IsForeign)
            {
                return amount;
            }

            if (this.Tender.Currency.ExchangeRate.HasValue)
            {
                if (this.Tender.Currency.ExchangeRate.Value != 0.0 && this.Tender.Currency.ExchangeRate.Value != 1.0)
                {
                    return TruncateDecimal(amount / (decimal)this.Tender.Currency.ExchangeRate.Value, this.TenderCurrency_DecimalDigits);
                }

                return amount;
            }

            return amount;
        }

        /// <summary>
        /// First rounds to the tender currency's digit count (Math.Round defaults to banker's
        /// rounding), then truncates to precision by scaling with 10^precision. With 4 tender
        /// digits and precision 2, 3.14159 becomes 3.1416, then 314.16, 314 and 3.14.
        /// </summary>
        public decimal TruncateDecimal(decimal value, int precision)
        {
            value = Math.Round(value, this.TenderCurrency_DecimalDigits);

            decimal step = (decimal) Math.Pow(10, precision);
            decimal tmp = Math.Truncate(step * value);
            return tmp / step;
        }

        /// <summary>
        /// Reverse of ConvertToCurrentCulture: multiplies by the exchange rate under the same
        /// conditions, e.g. 80 at 1.25 gives 100, with no truncation.
        /// </summary>
        public decimal ConvertToForeignAmount(decimal amount)
        {
            if (amount == decimal.Zero)
            {
                return decimal.Zero;
            }

            if (this.Tender == null)
            {
                return amount;
            }

            if (this.Tender.Currency == null)
            {
                return amount;
            }

            if (!this.Tender.IsForeign)
            {
                return amount;
            }

            if (this.Tender.Currency.ExchangeRate.HasValue)
            {
                if (this.Tender.Currency.ExchangeRate.Value != 0.0 && this.Tender.Currency.ExchangeRate.Value != 1.0)
                {
                    return amount * (decimal)this.Tender.Currency.ExchangeRate.Value;
                }

                return amount;
            }

            return amount;
        }

        private string _amountText;
        public string AmountText
        {
            get
            {
                return this._amountText;
            }
            set
            {
                // Exact-amount tenders ignore typed input entirely, leaving text and amount as
                // they were.
                if (this.IsExactAmountTender)
                {
                    return;
                }

                // Any text containing the negative sign is dropped while negatives are barred,
                // including a lone minus.
                if(!string.IsNullOrWhiteSpace(value) && value.Contains(CultureInfo.CurrentCulture.NumberFormat.NegativeSign) && this.DoNotAllowEnterNegative)
                {
                    return;
                }

                // Clearing the field zeroes the amount: opening and closing entries use
                // ChangeAmount, other entries use the Amount setter so transaction callbacks fire.
                // Either path resets the text to empty through ChangeAmountText.
                if (string.IsNullOrWhiteSpace(value))
                {
                    this._amountText = value;
                    if (this.OpenCloseAmountTenderType != OpenCloseAmountTenderType.None)
                    {
                        this.ChangeAmount(decimal.Zero);
                    }
                    else
                    {
                        this.Amount = decimal.Zero;
                    }

                    NotifyPropertyChanged("AmountText");
                    return;
                }

                // A lone minus is kept as text so a negative number can still be typed; the amount
                // stays unchanged until a parsable value follows.
                if (value == "-")
                {
                    this._amountText = value;
                    NotifyPropertyChanged("AmountText");
                   
                    return;
                }

                decimal amount;
                // Unparsable text is rejected silently; the field keeps its previous text and
                // amount.
                if (!decimal.TryParse(value, NumberStyles.Currency, CultureInfo.CurrentCulture, out amount))
                {
                    return;
                }

                // Values outside the int range are rejected, bounding what can be typed.
                if(amount > int.MaxValue || amount < int.MinValue)
                {
                    return;
                }

                decimal parseValue = 0m;
                // If no transaction is registered, or the lookup isn't an ITransaction, the input
                // is discarded and nothing is stored.
                if (serviceProvider.IsRegistered(typeof(ITransaction)))
                {
                    if (this.serviceProvider.GetService(typeof(ITransaction)) is ITransaction transaction)
                    {
                        // A voucher tender can't pay for a transaction that itself contains a
                        // voucher item.
                        if (this.IsVoucherTender && transaction.Transaction_HasVoucherItem)
                        {
                            transaction.Transaction_WarningMessageBoxShow(SharedConstants.TENDER_VOUCHER_CANTUSEVOUCHERTOPAYVOUCHER);
                            return;
                        }

                        // Food stamps need a food stamp item in the transaction, except in credit
                        // receipt and debit adjustment transactions.
                        if(this.IsFoodStampTender && !transaction.Transaction_HasFoodStampItem && transaction.Transaction_TransactionType != TransactionType.CreditReceipt && transaction.Transaction_TransactionType != TransactionType.DebitAdjustment )
                        {
                            transaction.Transaction_WarningMessageBoxShow(SharedConstants.TENDER_FOODSTAMP_CANTUSEFORNONEFOODSTAMPITEM);
                            return;
                        }

                        if(this.IsFoodStampTender)
                        {
                            // Food stamps must come first. If another tender already has a
                            // non-zero amount and no food stamp entry with a different TenderID
                            // exists, the entry is refused.
                            var isOtherTenders = transaction.TenderEntryCollection.Any(x => x.IsFoodStampTender == false && x.Amount != decimal.Zero);
                            var isFoodStampTendersEntered = transaction.TenderEntryCollection.Any(x => x.IsFoodStampTender && x.TenderID != this.TenderID);
                            if(isOtherTenders && !string.IsNullOrWhiteSpace(value) && !isFoodStampTendersEntered)
                            {
                                transaction.Transaction_WarningMessageBoxShow(SharedConstants.TENDER_FOODSTAMP_SHOULDBEENTERFIRST);
                                return;
                            }

                            // Total of the other food stamp tenders; every entry sharing this
                            // TenderID is left out.
                            var sumFoodStampTenderEntry = transaction.TenderEntryCollection
                                .Where(x => x.IsFoodStampTender && x.TenderID != this.TenderID)
                                .Sum(x => x.Amount);

                            var currentText = value;
                            decimal current = decimal.Zero;
                            // Same conversion as the storing step below. Text with a separator is
                            // read as written, with a trailing separator padded by 0 ("5." becomes
                            // "5.0"). Text without one is read as cents, so "1250" becomes 12.50.
                            if (!transaction.Configuration.ConfigurationOptions.General_RequireDecimalEntry)
                            {
                                if(value.Contains(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator))
                                {
                                    if(value.Last().ToString() == CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator)
                                    {
                                        currentText = currentText + "0";
                                    }

                                    if (decimal.TryParse(currentText, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out parseValue))
                                    {
                                        current = Math.Round((parseValue), 2);
                                    }
                                }
                                else
                                {
                                    if (decimal.TryParse(currentText, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out parseValue))
                                    {
                                        current = Math.Round((parseValue / 100), 2);
                                    }
                                }
                            }
                            else
                            {
                                // With decimal entry required, the text is taken as typed.
                                if (decimal.TryParse(value, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out parseValue))
                                {
                                    current = parseValue;
                                }
                            }

                            
                            // The re-parse only gates the check; the comparison uses current.
                            // Example: with 15 on other food stamp tenders and 20 allowed, typing
                            // "600" gives 15 + 6.00 = 21 > 20, which is refused.
                            if (decimal.TryParse(currentText, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out parseValue) 
                                && Transaction.Transaction_TransactionType != TransactionType.CreditReceipt 
                                && Transaction.Transaction_TransactionType != TransactionType.DebitAdjustment)
                            {
                                var foodStampAmount = transaction.Transaction_FoodStampsAmount;
                                if (this.IsReturnTender && !this.IsExactAmountTender)
                                {
                                    // For a return tender that isn't exact-amount the allowed
                                    // total is negated, e.g. 20 becomes -20.
                                    foodStampAmount *= -1;
                                }

                                if (sumFoodStampTenderEntry + current > foodStampAmount)
                                {
                                    transaction.Transaction_WarningMessageBoxShow(SharedConstants.TENDER_FOODSTAMP_TENDERLIMIT);
                                    return;
                                }
                            }
                        }

                        // Storing step: "1250" stores 12.50, and "12.345" stores 12.34 because
                        // Math.Round to 2 places uses banker's rounding by default.
                        if (!transaction.Configuration.ConfigurationOptions.General_RequireDecimalEntry)
                        {
                            var currentText = value;
                            if (value.Contains(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator))
                            {
                                if (value.Last().ToString() == CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator)
                                {
                                    currentText = currentText + "0";
                                }

                                if(decimal.TryParse(currentText, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out parseValue))
                                {
                                    if (this.CheckPreventOverTendering(parseValue, transaction))
                                    {

                                        if (this.OpenCloseAmountTenderType != OpenCloseAmountTenderType.None)
                                        {
                                            this.ChangeAmount(Math.Round((parseValue), 2));
                                        }
                                        else
                                        {
                                            this.Amount = Math.Round((parseValue), 2);
                                        }

                                        // The text is assigned after the amount because the Amount
                                        // setter and ChangeAmount overwrite _amountText with the
                                        // formatted value; assigning afterwards keeps what was
                                        // typed, e.g. "1250" rather than "12.50".
                                        this._amountText = value;
                                        NotifyPropertyChanged("AmountText");

                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if(decimal.TryParse(currentText, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out parseValue))
                                {
                                    if (this.CheckPreventOverTendering((parseValue / 100), transaction))
                                    {
                                        if (this.OpenCloseAmountTenderType != OpenCloseAmountTenderType.None)
                                        {
                                            this.ChangeAmount(Math.Round((parseValue / 100), 2));
                                        }
                                        else
                                        {
                                            this.Amount = Math.Round((parseValue / 100), 2);
                                        }

                                        this._amountText = value;
                                        NotifyPropertyChanged("AmountText");

                                        return;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With decimal entry required, the parsed value is stored without
                            // rounding.
                            if (decimal.TryParse(value, NumberStyles.Currency, CultureInfo.CurrentCulture.NumberFormat, out parseValue))
                            {
                                if (this.CheckPreventOverTendering(parseValue, transaction))
                                {
                                    if (this.OpenCloseAmountTenderType != OpenCloseAmountTenderType.None)
                                    {
                                        this.ChangeAmount(parseValue);
                                    }
                                    else
                                    {
                                        this.Amount = parseValue;
                                    }
   
                                    this._amountText = value;
                                    NotifyPropertyChanged("AmountText");
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// True when the tender itself forbids over-tendering or its AdditionalDetailType is ALM,
        /// ACIPay or BPR; false with no tender.
        /// </summary>
        public bool IsPreventOverTendering
        {
            get
            {
                if (this.Tender == null)
                {
                    return false;
                }

                return this.Tender.PreventOverTendering ||
                    this.Tender.AdditionalDetailType == AdditionalDetailType.ALM || 
                    this.Tender.AdditionalDetailType == AdditionalDetailType.ACIPay ||
                    this.Tender.AdditionalDetailType == AdditionalDetailType.BPR;
            }
        } 

        /// <summary>
        /// Set by the check methods: true when the last check found an over-tender, false when it
        /// passed; a maximum-amount failure leaves it unchanged.
        /// </summary>
        public bool IsOverTendering { get; set; }
        private bool CheckPreventOverTendering(decimal amount, ITransaction transaction)
        {
            return true;
        }

        public string AccountHolder { get; set; }

        public decimal RoundingError { get; set; }

        public decimal AmountForeign { get; set; }

        public string BankNumber { get; set; }

        public string SerialNumber { get; set; }

        public string State { get; set; }

        public string License { get; set; }

        public DateTime? BirthDate { get; set; }

        public string TransitNumber { get; set; }

        public int VisaNetAuthorizationID { get; set; }

        public decimal DebitSurcharge { get; set; }

        public decimal CashBackSurcharge { get; set; }

        public bool IsCreateNew { get; set; }

        private bool _isDisabled;

        public bool IsDisabled
        {
            get
            {
                return this._isDisabled;
            }
            set
            {
                if(this._isDisabled != value)
                {
                    this._isDisabled = value;

                    NotifyPropertyChanged("IsDisabled");
                }
            }
        }
        
        public IBatch Batch { get; set; }

        public IPurchaseHistory PurchaseHistory { get; set; }

        private ITender _tender;
        /// <summary>
        /// Header is announced along with Tender because it is derived from it; amount-related
        /// properties are not re-announced here although they also depend on the tender.
        /// </summary>
        public ITender Tender
        {
            get
            {
                return this._tender;
            }
            set
            {
                this._tender = value;

                NotifyPropertyChanged("Tender");
                NotifyPropertyChanged("Header");
            }
        }

        /// <summary>
        /// MemberwiseClone is a shallow copy: Tender, Batch, Voucher, the cached transaction and
        /// the service provider are shared with the original.
        /// </summary>
        public ITenderEntry Clone()
        {
            return (ITenderEntry)MemberwiseClone();
        }

        [Obsolete("Not used, remains for compatibility only")]
        public void NotifyAll()
        {
        }

        /// <summary>
        /// Cache filled on first use by the Transaction property; it stays null, and is retried on
        /// the next access, while no ITransaction is registered.
        /// </summary>
        ITransaction transaction;
        public bool IsFoodStampTender { get { return this.Tender != null && this.Tender.AdditionalDetailType == AdditionalDetailType.FoodStamps; } }

        public bool IsVoucherTender { get { return this.Tender != null && this.Tender.AdditionalDetailType == AdditionalDetailType.Voucher; } }

        private ITransaction Transaction
        {
            get
            {
                if (this.transaction == null)
                {
                    if (serviceProvider.IsRegistered(typeof(ITransaction)))
                    {
                        this.transaction = (ITransaction)this.serviceProvider.GetService(typeof(ITransaction));
                    }
                }

                return this.transaction;
            }
        }

        /// <summary>
        /// Only CurrencyAmount and AmountText run the tender checks; every other property falls
        /// through to the base validation.
        /// </summary>
        protected override string OnValidate(string propertyName)
        {
            if(propertyName == "CurrencyAmount" || propertyName == "AmountText")
            {
                return TenderEntry_CheckOptions();
            }

            return base.OnValidate(propertyName);
        }

        public IVoucher Voucher { get; set; }

        /// <summary>
        /// Digit count used by ConvertToCurrentCulture. It is the larger of the exchange rate's
        /// digit count and TenderDecimalRound for a foreign tender with a set rate, otherwise
        /// TenderDecimalRound. It requires Tender to be set.
        /// </summary>
        public int TenderCurrency_DecimalDigits
        {
            get
            {
                if(this.Tender.Currency == null)
                {
                    return GlobalParameters.TenderDecimalRound;
                }

                if(!this.Tender.IsForeign)
                {
                    return GlobalParameters.TenderDecimalRound;
                }

                if(!Tender.Currency.ExchangeRate.HasValue)
                {
                    return GlobalParameters.TenderDecimalRound;
                }

                return Math.Max(GlobalParameters.CountDecimalDigits((decimal)this.Tender.Currency.ExchangeRate.Value), GlobalParameters.TenderDecimalRound);
            }
        }

        /// <summary>
        /// Returns an error message, or an empty string when all checks pass. Outside credit
        /// receipts and debit adjustments, a positive local amount on a tender that prevents
        /// over-tendering fails if it, or the sum of all such tenders, exceeds the total still to
        /// tender; e.g. 60 and 50 against 100 leave 10 &gt; 0 and fail. Next, a positive Amount
        /// above a positive MaximumAmount fails. Whenever these tests reach the Transaction
        /// property, a registered transaction is required.
        /// </summary>
        public string TenderEntry_CheckOptions()
        {
            if (this.AmountInCurrentCulture > 0 && this.IsPreventOverTendering && this.Transaction.Transaction_TransactionType != TransactionType.CreditReceipt && this.Transaction.Transaction_TransactionType != TransactionType.DebitAdjustment)
            {
                // Rounding to TenderDecimalRound with banker's rounding means a difference under
                // half a unit in the last place doesn't count as over-tendering.
                if (Math.Round(this.AmountInCurrentCulture - this.Transaction.Transaction_TotalWillBeTendered_WithoutCurrency, GlobalParameters.TenderDecimalRound, MidpointRounding.ToEven) > 0)
                {
                    this.IsOverTendering = true;
                    return string.Format(SharedConstants.TENDER_ACTION_OVERTENDERINGONISNOTALLOWED_MESSAGE, this.Tender.Description);
                }
                //check sum preventOverTendering
                else if (Math.Round(this.Transaction.TenderEntryCollection.Where(o => o.IsPreventOverTendering).Sum(o => o.AmountInCurrentCulture) - this.Transaction.Transaction_TotalWillBeTendered_WithoutCurrency, GlobalParameters.TenderDecimalRound,MidpointRounding.ToEven) > 0)
                {
                    this.IsOverTendering = true;
                    return string.Format(SharedConstants.TENDER_ACTION_OVERTENDERINGONISNOTALLOWED_MESSAGE, this.Tender.Description);
                }
            }

            if (this.Amount > 0 && this.MaximumAmount > 0 && Transaction.Transaction_TransactionType != TransactionType.CreditReceipt && Transaction.Transaction_TransactionType != TransactionType.DebitAdjustment && this.Amount > this.MaximumAmount)
            {
                return SharedConstants.TENDER_ACTION_EXCEEDSTHEMAXIMUMAMOUNTALLOWED_MESSAGE;
            }

            this.IsOverTendering = false;
            return string.Empty;
        }

        /// <summary>
        /// Same over-tender checks as TenderEntry_CheckOptions without the maximum-amount test.
        /// </summary>
        private string TenderEntry_CheckOptions_IsPreventOverTendering()
        {
            if (this.AmountInCurrentCulture > 0 && this.IsPreventOverTendering && this.Transaction.Transaction_TransactionType != TransactionType.CreditReceipt && this.Transaction.Transaction_TransactionType != TransactionType.DebitAdjustment)
            {
                //check sum preventOverTendering
                if (Math.Round(this.AmountInCurrentCulture - this.Transaction.Transaction_TotalWillBeTendered_WithoutCurrency, GlobalParameters.TenderDecimalRound, MidpointRounding.ToEven) > 0)
                {
                    this.IsOverTendering = true;
                    return string.Format(SharedConstants.TENDER_ACTION_OVERTENDERINGONISNOTALLOWED_MESSAGE, this.Tender.Description);
                }
                else if (Math.Round(this.Transaction.TenderEntryCollection.Where(o => o.IsPreventOverTendering).Sum(o => o.AmountInCurrentCulture) - this.Transaction.Transaction_TotalWillBeTendered_WithoutCurrency, GlobalParameters.TenderDecimalRound, MidpointRounding.ToEven) > 0)
                {
                    this.IsOverTendering = true;
                    return string.Format(SharedConstants.TENDER_ACTION_OVERTENDERINGONISNOTALLOWED_MESSAGE, this.Tender.Description);
                }
            }

            this.IsOverTendering = false;
            return string.Empty;
        }


        /// <summary>
        /// On success raises AmountText's change and clears the base error status; on failure
        /// leaves the errors as they are.
        /// </summary>
        public bool TenderEntry_ValidateOptions()
        {
            if(TenderEntry_CheckOptions() == string.Empty)
            {
                this.NotifyPropertyChanged("AmountText");
                base.ClearErrorStatus();

                return true;
            }

            return false;
        }

        public bool TenderEntry_ValidateOptions_IsPreventOverTendering()
        {
            if (TenderEntry_CheckOptions_IsPreventOverTendering() == string.Empty)
            {
                this.NotifyPropertyChanged("AmountText");
                base.ClearErrorStatus();

                return true;
            }

            return false;
        }

        public ulong DBTimeStamp { get; set; }

        public bool CanCache { get { return true; } }
        /// <summary>
        /// Blocks all typed input in the AmountText setter and suppresses the return-tender sign
        /// flip.
        /// </summary>
        public bool IsExactAmountTender { get; set; }
        public bool IsSequentialTender { get; set; }
        public bool CanSequentialTender { get; set; }

        private TenderEntryPayType payType;
        public TenderEntryPayType PayType 
        {
            get
            {
                return this.payType;
            }
            set
            {
                this.payType = value;
                NotifyPropertyChanged("PayType");
            }
        }

        /// <summary>
        /// Joins the base class's error messages one per line; empty when the collection is null or
        /// holds none.
        /// </summary>
        public string GetErrors()
        {
            if (this.Errors == null || this.Errors.Count == 0)
            {
                return string.Empty;
            }

            return string.Join(Environment.NewLine, this.Errors.Values);
        }
    }
}
