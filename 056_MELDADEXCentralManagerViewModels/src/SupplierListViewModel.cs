using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// A supplier of an item as the purchase tab lists it.
    /// </summary>
    public class SupplierListViewModel
    {
        public int CurrencyID { get; set; }
        public int ExchangeRate { get; set; }
        public int Id { get; set; }
        public bool IsDeleted { get; set; }
        public int ItemId { get; set; }
        public int Primary { get; set; }
        public string ReorderNumber { get; set; }
        public string SupplierCode { get; set; }
        public int SupplierId { get; set; }
        public string SupplierName { get; set; }
        public Guid SyncGuid { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
    }
}
