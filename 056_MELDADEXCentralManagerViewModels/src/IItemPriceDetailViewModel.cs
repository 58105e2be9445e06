/*
 * Declares a price-entry contract in which lookup lists go in and the chosen values come out.
 * Supplier and UOM are set-only and Currency is read-write. The dates, cost, minimum quantity, and
 * selected ids and codes are get-only.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface IItemPriceDetailViewModel
    {
        IdAndName[] Supplier { set; }
        IEnumerable<CurrencyModel> Currency { get; set; }
        IdCodeName[] UOM { set; }
        /// <summary>
        /// Both dates are nullable, so a caller must check HasValue before using Value.
        /// </summary>
        DateTime? dtStartDate { get; }
        DateTime? dtEndDate { get; }
        decimal cost { get; }
        double MinQty { get; }
        int SupplierID { get; }
        string SupplierCode { get; }
        int CurrencyID { get; }
        string CurrencyCode { get; }
        int UOMID { get; }
        string UOMCode { get; }
    }
}
