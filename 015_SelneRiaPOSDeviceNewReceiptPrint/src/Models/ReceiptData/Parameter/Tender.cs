/*
 * Builds the receipt-print parameters for one tender entry of a transaction. When a Tender is
 * given an ITenderEntry, OnGetParameterValue maps the entry onto its properties and resolves the
 * tender definition through Transaction lookups. It then splits the amount into in and out by sign
 * and fills the nested TenderDescriptor, voucher, rounding, card and culture values before running
 * the base step. Each public property of both classes carries the ParameterValue attribute; the
 * amount fields also carry currency flags.
 */
using SelneRia.POS.Core.Shared.Enumerations;
using System;
using System.ComponentModel;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class Tender : ParameterBase
    {
        /// <summary>
        /// Source entry read by OnGetParameterValue. It is null when the parameterless constructor
        /// is used. It is also written to: a looked-up Tender and a filled-in AmountForeign are
        /// stored back on it.
        /// </summary>
        private readonly ITenderEntry tenderItem;

        /// <summary>
        /// With no entry, OnGetParameterValue skips all mapping and only runs the base step, so the
        /// properties keep whatever callers assigned.
        /// </summary>
        public Tender()
        { }
        public Tender(ITenderEntry tenderItem)
        {
            this.tenderItem = tenderItem;
        }


        // RENAMED PARAMETERS - Here for legacy purposes
        #region -> Backwards Capatibility - RENAMED PARAMETERS <-

        [ParameterValue(IsCurrency = true)]
        public decimal AmountIn { get; set; }
        [ParameterValue(IsCurrency = true)]
        public decimal AmountOut { get; set; }
        [ParameterValue(IsCurrency = true, IsChangeCurrency = true)]
        public decimal AmountInlocal { get; set; }
        [ParameterValue(IsCurrency = true)]
        public decimal AmountOutlocal { get; set; }
        /// <summary>
        /// Filled from the entry's RoundingError only when the attached tender definition has a
        /// positive RoundToValue, and forced to zero otherwise.
        /// </summary>
        [ParameterValue(IsCurrency = true, IsChangeCurrency = true)]
        public decimal AmountInRounding { get; set; } 
        [ParameterValue(IsCurrency = true, IsChangeCurrency = true)]
        public decimal AmountOutRounding { get; set; }
        [ParameterValue(IsCurrency = true, IsChangeCurrency = true)]
        public decimal TotalTenderOut { get; set; }       
        [ParameterValue]
        public string AccountNumber { get; set; }       
        [ParameterValue]
        public string AccountNumberMasked { get; set; }
        [ParameterValue]
        public string ApprovalCode { get; set; }       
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
        public decimal VoucherPreviousBalance { get; set; }
        [ParameterValue]
        public decimal VoucherNewBalance { get; set; }
        [ParameterValue]
        public decimal VoucherPreviousBalanceLocal { get; set; }
        [ParameterValue]
        public decimal VoucherNewBalanceLocal { get; set; } 
        /// <summary>
        /// Created only when a tender definition can be found for the entry and left null
        /// otherwise, which also stops the voucher item lookup code from being recorded.
        /// </summary>
        [ParameterValue]
        public TenderDescriptor Descriptor { get; set; }

        #endregion

        // NEW PARAMETERS
        #region -> BASE PROPERTIES <-

        [ParameterValue]
        public string Description { get; set; }      
        [ParameterValue]
        public string ExpDate { get; set; }
        [ParameterValue]
        public int LocaleID { get; set; }
        [ParameterValue]
        public AdditionalDetailType TenderType { get; set; }  
        #endregion

        #region -> OPERATOR PROPERTIES <-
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
        #endregion

        #region -> TENDER PROPERTIES <-
        [ParameterValue]
        public string Descriptor_TenderType { get; set; }
        [ParameterValue]
        public string Descriptor_Description { get; set; }
  
        #endregion

        #region -> INTERMEC PROPERTIES <-
        [ParameterValue]
        public bool IsBalance { get; set; }
        [ParameterValue]
        public decimal AvailableBalance { get; set; }
        [ParameterValue]
        public string Data { get; set; }

        [ParameterValue]
        public string Data2 { get; set; }
        [ParameterValue]
        public string Data3{ get; set; }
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
        [ParameterValue]
        public int BatchNumber { get; set; }
        [ParameterValue]
        public string CreditCardExpiration { get; set; }
        [ParameterValue]
        public int ID { get; set; }
        [ParameterValue]
        public string CreditCardNumber { get; set; }
        [ParameterValue]
        public string CreditCardApprovalCode { get; set; }
        [ParameterValue]
        public decimal Amount { get; set; }
        [ParameterValue]
        public decimal RedeemVoucherAmount { get; set; }
        [ParameterValue]
        public decimal AmountInCurrentCulture { get; set; }
        [ParameterValue]
        public string AmountText { get; set; }
        [ParameterValue]
        public string AccountHolder { get; set; }
        [ParameterValue]
        public decimal RoundingError { get; set; }
        [ParameterValue]
        public decimal AmountForeign { get; set; }
        [ParameterValue]
        public string BankNumber { get; set; }
        [ParameterValue]
        public string SerialNumber { get; set; }
        [ParameterValue]
        public string State { get; set; }
        [ParameterValue]
        public string License { get; set; }
        [ParameterValue]
        public DateTime? BirthDate { get; set; }
        [ParameterValue]
        public string TransitNumber { get; set; }
        [ParameterValue]
        public int VisaNetAuthorizationID { get; set; }
        [ParameterValue]
        public decimal DebitSurcharge { get; set; }
        [ParameterValue]
        public decimal CashBackSurcharge { get; set; }
        [ParameterValue]
        public bool IsDisabled { get; set; }
        [ParameterValue]
        public bool IsPreventOverTendering { get; set; }
        [ParameterValue]
        public bool IsOverTendering { get; set; }
        [ParameterValue]
        public bool IsFoodStampTender { get; set; }
        [ParameterValue]
        public bool IsVoucherTender { get; set; }
        [ParameterValue]
        public string CurrencyAmount { get; set; }
        [ParameterValue]
        public bool DoNotAllowEnterNegative { get; set; }
        [ParameterValue]
        public bool DoNotAllowDuplicate { get; set; }
        [ParameterValue]
        public bool IsReturnTender { get; set; }
        [ParameterValue]
        public OpenCloseAmountTenderType OpenCloseAmountTenderType { get; set; }
        [ParameterValue]
        public string Header { get; set; }
        [ParameterValue]
        public bool IsExactAmountTender { get; set; }

        #endregion

        /// <summary>
        /// Fills every parameter from tenderItem in a fixed order, then calls the base
        /// implementation. Later steps depend on earlier ones: the amount choice needs the resolved
        /// tender, and the voucher lookup code needs Descriptor.
        /// </summary>
        protected override void OnGetParameterValue()
        {
            if (this.tenderItem != null)
            {
                // Map runs before the explicit assignments below, so for any property set both by
                // Map and here, the later assignment wins.
                ParameterExtension.Map(this, tenderItem);

                decimal amount = 0;

                // Loads the tender definition when the entry lacks one but has a positive ID. The
                // result is stored on the entry, so the currency, rounding and culture checks
                // further down see it.
                if (this.tenderItem.Tender == null && this.tenderItem.TenderID > 0)
                {
                    this.tenderItem.Tender = this.Transaction.Tender_GetByID(this.tenderItem.TenderID);
                }

                if (this.tenderItem.Tender != null && this.tenderItem.Tender.Currency != null)
                {
                    // For a foreign-currency tender with no foreign amount recorded, Amount is
                    // copied into the entry's AmountForeign. For example, Amount 20 and
                    // AmountForeign 0 make both 20, and amount becomes 20.
                    if (this.tenderItem.Amount != 0 && this.tenderItem.AmountForeign == 0)
                    {
                        this.tenderItem.AmountForeign = this.tenderItem.Amount; 
                    }
                    amount = this.tenderItem.AmountForeign;
                }
                else
                {
                    amount = this.tenderItem.Amount;
                }

                // The direction is decided by the entry's Amount, even when amount holds the
                // foreign value. Amount -5 on a plain tender gives AmountOut 5 and AmountIn 0. An
                // Amount of zero takes the else branch and gives AmountOut 0.
                if (this.tenderItem.Amount > 0)
                {
                    this.AmountIn = amount;
                    this.AmountOut = 0;
                }
                else
                {
                    this.AmountOut = -amount;
                    this.AmountIn = 0;
                }                

                // AccountNumberMasked takes the account holder here and is replaced further down
                // by the masked card number.
                this.Descriptor_Description = this.tenderItem.Description;
                this.ApprovalCode = this.tenderItem.CreditCardApprovalCode;
                this.ExpDate = this.tenderItem.CreditCardExpiration;
                this.AccountNumberMasked = this.tenderItem.AccountHolder;

                double exchangeRate = 0;
                bool requireSig = false;

                // Falls back to a second lookup when the entry still has no tender, for instance
                // when TenderID was not positive. The result here is kept local and not stored on
                // the entry.
                var tender = this.tenderItem.Tender;
                if (tender == null)
                {
                    tender = Transaction.Tender_GetByID(this.tenderItem.TenderID);
                }

                if (tender != null)
                {
                    if (tender.Currency != null)
                    {
                        // The rate stays 0 when the tender has no currency or no rate. It is
                        // formatted with "N" under the current culture, so 1234.5 becomes
                        // "1,234.50" under en-US.
                        if (tender.Currency.ExchangeRate.HasValue)
                            exchangeRate = tender.Currency.ExchangeRate.Value;
                    }
                    requireSig = tender.SignatureRequired;
                    this.Descriptor = new TenderDescriptor()
                    {
                        RequireSig = requireSig,
                        TenderType = tender.AdditionalDetailType,
                        Description = tender.Description,
                        ExchangeRate = string.Format("{0:N}", exchangeRate),
                    };
                }

                // A voucher entry overrides TenderType with Voucher whatever Map set. The lookup
                // code is recorded only when the voucher item exists and Descriptor was created.
                if (this.tenderItem.Voucher!= null)
                {

                    if (this.tenderItem.Voucher.ItemID > 0)
                    {
                        var  item=this.Transaction.Item_GetByID(this.tenderItem.Voucher.ItemID);
                        if (item!=null && this.Descriptor != null)
                        {
                            this.Descriptor.TenderItemLookupCode =item.ItemLookupCode;
                        }
                    }
                    this.VoucherNumber = this.tenderItem.Voucher.Number;
                    this.TenderType = Core.Shared.Enumerations.AdditionalDetailType.Voucher;
                }

                // Uses the entry's attached tender, not the local fallback. When
                // Transaction_TotalWillBeTendered is not positive the sign is flipped:
                // RoundingError 0.02 with a total of -10 gives AmountInRounding -0.02.
                if (this.tenderItem.Tender != null && this.tenderItem.Tender.RoundToValue > 0)
                {
                    //If not Return
                    if (this.Transaction.Transaction_TotalWillBeTendered > 0)
                    {
                        this.AmountInRounding = this.tenderItem.RoundingError;
                    }
                    else
                    {
                        this.AmountInRounding = this.tenderItem.RoundingError * -1;
                    }
                    
                }
                else
                {
                    this.AmountInRounding = 0;
                }

                // IsBalance is set to false for every entry here, whatever Map copied.
                this.IsBalance = false;
                this.ApprovalCode = this.tenderItem.CreditCardApprovalCode;
                this.ExpDate = this.tenderItem.CreditCardExpiration;
                this.AccountNumber = this.tenderItem.CreditCardNumber;
                // AccountNumber keeps the full card number, while the masked form replaces the
                // account holder assigned earlier.
                this.AccountNumberMasked = MaskAccountNumber(this.tenderItem.CreditCardNumber);
                // Expiration is left at its default when the entry has no expiration text. If
                // parsing fails, TryParse yields DateTime.MinValue, which is then assigned.
                // Parsing follows the current culture.
                if (!string.IsNullOrEmpty(this.tenderItem.CreditCardExpiration))
                {
                    DateTime expdate;
                    DateTime.TryParse(this.tenderItem.CreditCardExpiration, out expdate);
                    this.Expiration = expdate;
                }
                
                this.StateCode = this.tenderItem.State;              
                this.Data = this.tenderItem.Data;
                this.Data2 = this.tenderItem.Data2;
                this.Data3 = this.tenderItem.Data3;
                this.Data4 = this.tenderItem.Data4;
                this.Data5 = this.tenderItem.Data5;
                this.Data6 = this.tenderItem.Data6;
                this.Data7 = this.tenderItem.Data7;
                this.Data8 = this.tenderItem.Data8;
                this.Data9 = this.tenderItem.Data9;
                this.Data10 = this.tenderItem.Data10;

                // ChangeCulture is switched to the default tender's culture only when the
                // POS_ReturnLocalCurrency option is off and this entry is the default tender.
                if (!Configuration.ConfigurationOptions.POS_ReturnLocalCurrency)
                {
                    var defaultTender = this.Transaction.Tender_GetDefaultTender();
                    if (defaultTender != null && this.tenderItem.TenderID == defaultTender.ID)
                    {
                        this.ChangeCulture = defaultTender.TenderCulture;
                    }
                }

                // Culture comes only from a tender attached to the entry, including one attached
                // by the lookup at the top. The local fallback lookup does not count.
                if (this.tenderItem.Tender != null)
                {
                    this.Culture = this.tenderItem.Tender.TenderCulture;
                }
            }

            // Runs whether or not an entry was supplied, after all properties above are filled.
            base.OnGetParameterValue();
        }

        /// <summary>
        /// Replaces all but the last four characters with asterisks, so "123456789" becomes
        /// "*****6789". Null, empty or strings of four or fewer characters are returned unchanged.
        /// </summary>
        private static string MaskAccountNumber(string number)
        {
            if (string.IsNullOrEmpty(number) || number.Length <= 4)
            {
                return number;
            }
            return new string('*', number.Length - 4) + number.Substring(number.Length - 4);
        }


    }

    /// <summary>
    /// Tender-level details exposed through Tender.Descriptor. Tender sets RequireSig, TenderType,
    /// Description and ExchangeRate when it creates it, and TenderItemLookupCode only for vouchers.
    /// VoucherNumber is not assigned there; the voucher number goes to Tender.VoucherNumber
    /// instead.
    /// </summary>
    public class TenderDescriptor: ParameterBase
    {
        [ParameterValue]
        public bool RequireSig { get; set; }
        [ParameterValue(EnumPrefix = "tender")]
        public AdditionalDetailType TenderType { get; set; }
        [ParameterValue]
        public string Description { get; set; }
        /// <summary>
        /// Holds the rate already formatted as text, or "0.00"-style zero under the current culture
        /// when the tender has no rate.
        /// </summary>
        [ParameterValue]
        public string ExchangeRate { get; set; }
        [ParameterValue]
        public string VoucherNumber { get; set; }
        [ParameterValue]
        public string TenderItemLookupCode { get; set; }
    }
}
