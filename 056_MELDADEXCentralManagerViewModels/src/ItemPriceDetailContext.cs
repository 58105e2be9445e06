using System.Collections.Generic;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item price screen's context: the item's title, its suppliers and their costs, and its units of measure.
    /// </summary>
    public class ItemPriceDetailContext : DetailContext
    {
        public string FormName { get; set; }
        public IEnumerable<SupplierListViewModel> lstSuppliers { get; set; }
        public List<SupplierCostViewModel> lstSupplierCost { get; set; }
        public List<IdCodeName> lstUOM { get; set; }
        public string selectedUOM { get; set; }
    }
}
