using System.Collections.Generic;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A supplier's discount or supplier item context: the supplier, the item, and the discounts entered.
    /// </summary>
    public class SupplierDiscountDetailContext : DetailContext
    {
        public SupplierModel _suppModel { get; set; }
        public ItemModel _ItemModel { get; set; }
        public List<SupplierDiscountViewModel> Discounts { get; set; } = new List<SupplierDiscountViewModel>();
    }
}
