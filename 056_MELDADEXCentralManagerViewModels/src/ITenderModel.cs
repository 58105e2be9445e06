/*
 * Declares the tender contract on top of IBaseToolbarViewModel and IBaseViewModel, with every
 * member read-write. It covers identity and display order, a currency id with its IdAndName
 * choices, tender types, and denominations. It also holds verification and printer validation
 * settings with three lines and a mask, amount limits and rounding, cash-back and surcharge
 * values, and flags for the drawer, signature and multiple entries.
 */
using System.Collections.Generic;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ITenderModel : IBaseToolbarViewModel, IBaseViewModel
    {
        #region Properties
        /// <summary>
        /// This uses the same element type as ITenderDenominationModel, but the property is named
        /// tenderDenomination here and lsttenderDenomination there. A class that implements both
        /// interfaces needs two separate members.
        /// </summary>
        List<TenderDenominationsModel> tenderDenomination { get; set; }
        bool PreventOverTendering { get; set; }
        int VerificationType { get; set; }
        bool VerifyViaEDC { get; set; }
        int ID { get; set; }
        string Description { get; set; }
        AdditionalDetailType AdditionalDetailType { get; set; }
        bool PrinterValidation { get; set; }
        string ValidationLine1 { get; set; }
        string ValidationLine2 { get; set; }
        string ValidationLine3 { get; set; }
        string GLAccount { get; set; }
        /// <summary>
        /// ScanCode is a short, so it holds values only from -32768 to 32767.
        /// </summary>
        short ScanCode { get; set; }
        /// <summary>
        /// RoundToValue, MaximumAmount, DebitSurcharge, CashBackLimit and CashBackFee are decimal,
        /// so currency arithmetic on them avoids binary floating-point rounding.
        /// </summary>
        decimal RoundToValue { get; set; }
        string Code { get; set; }
        decimal MaximumAmount { get; set; }
        bool DoNotPopCashDrawer { get; set; }
        int CurrencyID { get; set; }
        IdAndName[] Currency { get; set; }
        IdAndName[] TenderType { get; set; }
        int DisplayOrder { get; set; }
        string ValidationMask { get; set; }
        bool SignatureRequired { get; set; }
        bool AllowMultipleEntries { get; set; }
        decimal DebitSurcharge { get; set; }
        bool SupportCashBack { get; set; }
        decimal CashBackLimit { get; set; }
        decimal CashBackFee { get; set; }
        bool Inactive { get; set; } 
        #endregion Properties
    }
}
