/*
 * Cacheable definition of one tender, with validation, rounding, cash-back, surcharge and drawer
 * settings plus three computed properties. IsForeign needs both a non-zero CurrencyID and a loaded
 * Currency. TenderCulture uses IsForeign to choose between the currency's locale and the current
 * culture, and Header mirrors Description.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Models.Transaction
{
    public class TenderModel : CacheableModelBase, ITender
    {
        public int HQID { get; set; }
        public bool PreventOverTendering { get; set; }
        public int VerificationType { get; set; }
        public bool VerifyViaEDC { get; set; }
        [Key]
        public int ID { get; set; }
        public string Description { get; set; }
        public string Header { get { return Description; } }
        /// <summary>
        /// Example: CurrencyID 0 gives CurrentCulture even when Currency is set, and a foreign
        /// tender with LocaleID 0 also falls back. A new CultureInfo is built on every read, and an
        /// unknown LocaleID makes that constructor throw.
        /// </summary>
        public CultureInfo TenderCulture { get { return IsForeign && Currency.LocaleID != 0 ? new CultureInfo(Currency.LocaleID) : CultureInfo.CurrentCulture; } }
        public AdditionalDetailType AdditionalDetailType { get; set; }
        public bool PrinterValidation { get; set; }
        public string ValidationLine1 { get; set; }
        public string ValidationLine2 { get; set; }
        public string ValidationLine3 { get; set; }
        public string GLAccount { get; set; }
        public short ScanCode { get; set; }
        public decimal RoundToValue { get; set; }
        public string Code { get; set; }
        public decimal MaximumAmount { get; set; }
        public bool DoNotPopCashDrawer { get; set; }
        public int CurrencyID { get; set; }
        public int DisplayOrder { get; set; }
        public string ValidationMask { get; set; }
        public bool SignatureRequired { get; set; }
        public bool AllowMultipleEntries { get; set; }
        public decimal DebitSurcharge { get; set; }
        public bool SupportCashBack { get; set; }
        public decimal CashBackLimit { get; set; }
        public decimal CashBackFee { get; set; }
        public bool Inactive { get; set; }
        /// <summary>
        /// Computed on each read, so Currency must be assigned before a non-zero CurrencyID counts
        /// as foreign.
        /// </summary>
        public bool IsForeign { get { return CurrencyID != 0 && Currency != null; } }
        public ICurrency Currency { get; set; }
        public ObservableCollection<ITenderDenominations> TenderDenominationsCollection { get; set; }
        public bool IsVisible { get; set; }
    }
}
