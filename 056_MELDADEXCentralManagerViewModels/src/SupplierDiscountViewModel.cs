using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A supplier discount as the supplier discount screen lists it.
    /// </summary>
    public class SupplierDiscountViewModel : MELDADEX.Central.Models.SupplierDiscountModel
    {
        public bool IsDeleted { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
    }
}
