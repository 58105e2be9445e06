using System;
using System.Collections.Generic;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// An item as bought from a supplier (SupplierList joined to Item).
    /// </summary>
    public class SupplierItemModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        /// <summary>
        /// A supplier row belongs to its item, so it is not assigned to store groups on its own.
        /// </summary>
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => false;

        public int Id { get; set; }
        public int ItemId { get; set; }
        public int SupplierId { get; set; }
        public decimal Cost { get; set; }
        public string ReorderNumber { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
        public double TaxRate { get; set; }
        public int MasterPackQuantity { get; set; }
        public decimal MinimumOrder { get; set; }
    }
}
