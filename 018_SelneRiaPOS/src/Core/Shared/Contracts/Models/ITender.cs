/*
 * Defines a tender type as a cacheable model that raises change notifications. It holds the rules
 * for entering amounts: over-tendering, maximum amount, rounding, cash back limit and fee, debit
 * surcharge and multiple entries. It also holds printer validation lines, verification settings,
 * and its currency with that currency's denominations. Header, TenderCulture and IsForeign are
 * get-only, so callers read them but cannot set them through this interface.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    [InterfaceMetadata(
        "ITender",
        "ITender",
        "74d801d3-fec2-4561-8428-45599a1913ee",
        true,
        false,
        "Model")]
    public interface ITender : ICacheableModel, INotifyPropertyChanged
    {
        int HQID { get; set; }
        bool PreventOverTendering { get; set; }
        int VerificationType { get; set; }
        bool VerifyViaEDC { get; set; }
        int ID { get; set; }
        string Description { get; set; }
        string Header { get; }
        /// <summary>
        /// The tender carries a CultureInfo, so amounts can be formatted by that culture's rules,
        /// such as its currency symbol and decimal separator, rather than by the register's
        /// culture.
        /// </summary>
        CultureInfo TenderCulture { get; }
        AdditionalDetailType AdditionalDetailType { get; set; }
        bool PrinterValidation { get; set; }
        string ValidationLine1 { get; set; }
        string ValidationLine2 { get; set; }
        string ValidationLine3 { get; set; }
        string GLAccount { get; set; }
        short ScanCode { get; set; }
        decimal RoundToValue { get; set; }
        string Code { get; set; }
        decimal MaximumAmount { get; set; }
        bool DoNotPopCashDrawer { get; set; }
        int CurrencyID { get; set; }
        int DisplayOrder { get; set; }
        string ValidationMask { get; set; }
        bool SignatureRequired { get; set; }
        bool AllowMultipleEntries { get; set; }
        decimal DebitSurcharge { get; set; }
        bool SupportCashBack { get; set; }
        decimal CashBackLimit { get; set; }
        decimal CashBackFee { get; set; }
        bool Inactive { get; set; }
        bool IsForeign { get; }
        ICurrency Currency { get; set; }
        /// <summary>
        /// Denominations are kept in an ObservableCollection, so bound views see items as they are
        /// added or removed. The setter lets the whole set be replaced; a view bound to the old
        /// collection then has to pick up the new one.
        /// </summary>
        ObservableCollection<ITenderDenominations> TenderDenominationsCollection { get; set; }
		bool IsVisible { get; set; }
    }
}
