using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// An item of a supplier as the supplier item list shows it.
    /// </summary>
    public class SupplierItemListViewModel : MELDADEX.Central.Models.SupplierItemModel
    {
        // The item's columns the list's query joins in, which the grid shows and its Edit reads.
        public string ItemLookupCode { get; set; }
        public int ItemType { get; set; }
        public string Description { get; set; }
        public Guid ItemSyncGuid { get; set; }
        public int PrimarySupplierId { get; set; }
        public decimal MinimumOrder { get; set; }
    }
}
