/*
 * Declares a currency record's fields: code, description, two IDs, a locale ID, and the exchange
 * and conversion rates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Manager.ViewModels.Enums;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// TODO
    /// </summary>
    public interface ICurrencyDetailViewModel
    {
        string Code { get; set; }
        string Description { get; set; }
        int ID { get; set; }
        int HQID { get; set; }
        /// <summary>
        /// Both rates are nullable, so null stands for no value; IsExchangeRateEdited is a separate
        /// flag.
        /// </summary>
        double? ExchangeRate { get; set; }
        int LocaleID { get; set; }
        double? ConversionRate { get; set; }
        bool IsExchangeRateEdited { get; set; }
    }
}
