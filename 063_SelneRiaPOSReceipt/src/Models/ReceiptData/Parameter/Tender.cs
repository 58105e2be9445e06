/*
 * Fills the receipt parameters for one tender entry. OnGetParameterValue first looks up the
 * entry's tender through Transaction if it is missing. It then converts the amount by the tender
 * currency's exchange rate and files it under AmountIn or AmountOut by sign, builds a
 * TenderDescriptor, and copies card, voucher, rounding and data fields. It ends by choosing the
 * cultures and calling the base method. When built with the parameterless constructor it sets none
 * of these and only runs the base method.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Receipt.Helpers;
using System;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    internal class Tender : ParameterBase
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used, and then OnGetParameterValue
        /// skips all mapping.
        /// </summary>
        private readonly ITenderEntry tenderItem;

        public Tender()
        {
        }

        public Tender(ITenderEntry tenderItem)
        {
            this.tenderItem = tenderItem;
        }

        /// <summary>
        /// Only one of AmountIn and AmountOut is nonzero after mapping. A positive entry amount
        /// goes to AmountIn, and a zero or negative one goes to AmountOut with its sign flipped.
        /// </summary>
        [ParameterValue(IsCurrency = true)]
        public decimal AmountIn { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal AmountOut { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal AmountInlocal { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal AmountOutlocal { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal AmountInRounding { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal AmountOutRounding { get; set; }

        [ParameterValue(IsCurrency = true)]
        public decimal TotalTenderOut { get; set; }

        [ParameterValue]
        public string AccountNumber { get; set; }

        [ParameterValue]
        public string AccountNumberMasked { get; set; }

        [ParameterValue]
        public string ApprovalCode { get; set; }

        /// <summary>
        /// Holds DateTime.MinValue when the card expiration string cannot be parsed.
        /// </summary>
        [ParameterValue]
        public DateTime Expiration { get; set; }

        [ParameterValue]
        public string StateCode { get; set; }

        [ParameterValue]
        public bool Swiped { get; set; }

        [ParameterValue]
        public string Track1 { get; set; }

        [ParameterValue]
        public string Track2 { get; set; }

        [ParameterValue]
        public string VoucherNumber { get; set; }

        [ParameterValue]

        /// <summary>
        /// The Old Voucher Balance
        /// </summary>
        public decimal VoucherPreviousBalance { get; set; }

        [ParameterValue]

        /// <summary>
        /// The New Voucher Balance
        /// </summary>
        public decimal VoucherNewBalance { get; set; }

        [ParameterValue]
        public decimal VoucherPreviousBalanceLocal { get; set; }

        [ParameterValue]
        public decimal VoucherNewBalanceLocal { get; set; }

        /// <summary>
        /// Stays unset unless a tender could be resolved for the entry.
        /// </summary>
        [ParameterValue]
        public TenderDescriptor Descriptor { get; set; }

        [ParameterValue]
        public string Description { get; set; }

        [ParameterValue]
        public string ExpDate { get; set; }

        [ParameterValue]
        public int LocaleID { get; set; }

        /// <summary>
        /// Set to TenderTypeOnAccount only for entries that carry a voucher.
        /// </summary>
        [ParameterValue]
        public TenderType TenderType { get; set; }

        [ParameterValue]
        public decimal OpenTotal { get; set; }

        [ParameterValue]
        public decimal ShiftTotal { get; set; }

        [ParameterValue]
        public decimal CloseTotal { get; set; }

        [ParameterValue]
        public decimal OverShort { get; set; }

        [ParameterValue]
        public int CountTotal { get; set; }

        [ParameterValue]
        public string Descriptor_TenderType { get; set; }

        [ParameterValue]
        public string Descriptor_Description { get; set; }

        [ParameterValue]
        public bool IsBalance { get; set; }

        [ParameterValue]
        public decimal AvailableBalance { get; set; }

        #region [Data References]

        [ParameterValue]
        public string Data { get; set; }

        [ParameterValue]
        public string Data2 { get; set; }

        [ParameterValue]
        public string Data3 { get; set; }

        [ParameterValue]
        public string Data4 { get; set; }

        [ParameterValue]
        public string Data5 { get; set; }

        [ParameterValue]
        public string Data6 { get; set; }

        [ParameterValue]
        public string Data7 { get; set; }

        [ParameterValue]
        public string Data8 { get; set; }

        [ParameterValue]
        public string Data9 { get; set; }

        [ParameterValue]
        public string Data10 { get; set; }

        #endregion [Data References]

        protected override void OnGetParameterValue()
        {
            if (this.tenderItem != null)
            {
                // Map runs first, so anything it writes to a property that is assigned below is
                // overwritten by those assignments.
                this.Map(this.tenderItem);

                decimal convertedAmount = 0;
                // Stores the looked-up tender on the entry itself, so the currency, rounding and
                // culture checks below all see it. No lookup happens when TenderID is zero or
                // less.
                if (tenderItem.Tender == null && tenderItem.TenderID > 0)
                {
                    // set the tender
                    tenderItem.Tender = this.Transaction.Tender_GetByID(tenderItem.TenderID);
                }

                if (tenderItem.Tender != null && tenderItem.Tender.Currency != null)
                {
                    // The exchange rate is a nullable double, cast to decimal, and a missing rate
                    // counts as one. The product is rounded to four places, e.g. amount 20 at rate
                    // 0.85 gives 17.0000. With no tender or currency the amount is used
                    // unconverted.
                    convertedAmount = Math.Round((tenderItem.Amount * (tenderItem.Tender.Currency.ExchangeRate.HasValue ? (decimal)tenderItem.Tender.Currency.ExchangeRate.Value : decimal.One)), 4);
                }
                else
                {
                    convertedAmount = tenderItem.Amount;
                }

                // A zero amount takes the else branch, so both amounts end up zero. Amount -5 at
                // rate 1 gives AmountOut 5.
                if (tenderItem.Amount > decimal.Zero)
                {
                    this.AmountIn = convertedAmount;
                    this.AmountOut = decimal.Zero;
                }
                else
                {
                    this.AmountOut = -convertedAmount;
                    this.AmountIn = decimal.Zero;
                }

                this.Descriptor_Description = tenderItem.Description;

                this.ApprovalCode = tenderItem.CreditCardApprovalCode;
                this.ExpDate = tenderItem.CreditCardExpiration;
                this.AccountNumberMasked = tenderItem.AccountHolder;

                // The rate stays 0.0 when the tender has no currency or the currency has no rate.
                // The "N" format uses the current culture's separators and default decimal digits.
                double exchangeRate = 0.0;
                bool _requireSig = false;
                // Uses the tender resolved above, or tries the lookup by TenderID again when none
                // was set.
                var _tender = tenderItem.Tender ?? this.Transaction.Tender_GetByID(tenderItem.TenderID);
                if (_tender != null)
                {
                    if (_tender.Currency != null)
                    {
                        if (_tender.Currency.ExchangeRate.HasValue)
                        {
                            exchangeRate = _tender.Currency.ExchangeRate.Value;
                        }
                    }
                    _requireSig = _tender.SignatureRequired;
                    this.Descriptor = new TenderDescriptor()
                    {
                        RequireSig = _requireSig,
                        TenderType = _tender.AdditionalDetailType,
                        Description = _tender.Description,
                        ExchangeRate = $"{exchangeRate:N}"
                    };
                }

                // The descriptor's lookup code is filled only when the voucher names an item that
                // is found and a descriptor was built above.
                if (tenderItem.Voucher != null)
                {
                    if (tenderItem.Voucher.ItemID > 0)
                    {
                        var item = this.Transaction.Item_GetByID(tenderItem.Voucher.ItemID);
                        if (item != null && this.Descriptor != null)
                        {
                            this.Descriptor.TenderItemLookupCode = item.ItemLookupCode;
                        }
                    }
                    this.VoucherNumber = tenderItem.Voucher.Number;
                    this.TenderType = TenderType.TenderTypeOnAccount;
                }

                // Rounding applies only to tenders with a positive RoundToValue. The transaction's
                // rounding error keeps its sign when the amount to be tendered is positive and is
                // negated otherwise, e.g. error 0.02 with total -10 gives -0.02.
                if (tenderItem.Tender != null && tenderItem.Tender.RoundToValue > decimal.Zero)
                {
                    if (this.Transaction.Transaction_TotalWillBeTendered > decimal.Zero)
                        this.AmountInRounding = this.Transaction.Transaction_TenderRoundingError;
                    else this.AmountInRounding = this.Transaction.Transaction_TenderRoundingError * decimal.MinusOne;
                }
                else this.AmountInRounding = decimal.Zero;

                this.IsBalance = false;

                this.ApprovalCode = tenderItem.CreditCardApprovalCode;
                this.ExpDate = tenderItem.CreditCardExpiration;
                this.AccountNumber = tenderItem.CreditCardNumber;
                // Keeps the last four characters and stars out the rest. This replaces the
                // AccountHolder value assigned earlier.
                this.AccountNumberMasked = MaskAccountNumber(tenderItem.CreditCardNumber);

                if (!string.IsNullOrEmpty(tenderItem.CreditCardExpiration))
                {
                    DateTime date;
                    // The result of TryParse is ignored; on failure date holds default(DateTime),
                    // which becomes the Expiration.
                    DateTime.TryParse(tenderItem.CreditCardExpiration, out date);
                    this.Expiration = date;
                }
                this.StateCode = tenderItem.State;
                this.Data = tenderItem.Data;
                this.Data2 = tenderItem.Data2;
                this.Data3 = tenderItem.Data3;
                this.Data4 = tenderItem.Data4;
                this.Data5 = tenderItem.Data5;
                this.Data6 = tenderItem.Data6;
                this.Data7 = tenderItem.Data7;
                this.Data8 = tenderItem.Data8;
                this.Data9 = tenderItem.Data9;
                this.Data10 = tenderItem.Data10;

                // ChangeCulture is taken from the default tender only when POS_ReturnLocalCurrency
                // is off and this entry is that tender.
                if (!Configuration.ConfigurationOptions.POS_ReturnLocalCurrency)
                {
                    var defaultTender = this.Transaction.Tender_GetDefaultTender();
                    if (defaultTender != null && tenderItem.TenderID == defaultTender.ID)
                    {
                        this.ChangeCulture = defaultTender.TenderCulture;
                    }
                }

                // Reads the tender resolved above; the culture is left as is when the entry has none.
                if (tenderItem.Tender != null)
                {
                    this.Culture = tenderItem.Tender.TenderCulture;
                }
            }

            // Runs whether or not a tender entry was supplied, after all properties above are set.
            base.OnGetParameterValue();
        }

        /// <summary>
        /// Returns null, empty and strings of four or fewer characters unchanged. For example
        /// "123456789" becomes "*****6789".
        /// </summary>
        private static string MaskAccountNumber(string accountNumber)
        {
            if (string.IsNullOrEmpty(accountNumber) || accountNumber.Length <= 4)
            {
                return accountNumber;
            }

            return new string('*', accountNumber.Length - 4) + accountNumber.Substring(accountNumber.Length - 4);
        }
    }
}
