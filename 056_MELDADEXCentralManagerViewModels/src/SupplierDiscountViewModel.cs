using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A supplier discount as the supplier discount screen lists it.
    /// </summary>
    public class SupplierDiscountViewModel : MELDADEX.Central.Models.SupplierDiscountModel
    {
        public Func<IEnumerable<int>> Stores { get; set; }
        public string EntryCode { get; set; }
        public string EntryName { get; set; }
        public string UOMCode { get; set; }
    }
}
