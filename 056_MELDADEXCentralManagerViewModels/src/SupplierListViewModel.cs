using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A supplier of an item as the purchase tab lists it.
    /// </summary>
    public class SupplierListViewModel : MELDADEX.Central.Models.SupplierItemModel
    {
        public int CurrencyID { get; set; }
        public double? ExchangeRate { get; set; }
        public int Primary { get; set; }
        public string SupplierCode { get; set; }
        public string SupplierName { get; set; }
        public decimal LocalCost { get; set; }
    }
}
