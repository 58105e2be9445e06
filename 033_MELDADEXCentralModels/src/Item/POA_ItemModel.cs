/*
 * Synchronizable record of an item's purchasing settings: tax group, unit of measure, a purchase
 * unit, and up to three purchase units, each with a quantity. It is tied to store groups and
 * reports itself as not primary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Item
{
    public class POA_ItemModel : SynchronizableModel, Central.Models.Interface.IEntityStoreGroupAssociatedStores
    {
        [Key]
        public int ID { get; set; }
        public string ExtCode { get; set; }
        public int TaxGroupID { get; set; }
        public short ChildReorder { get; set; }
        public int UnitOfMeasure { get; set; }
        public DateTime LastUpdated { get; set; }
        public int PurchaseUOM { get; set; }
        /// <summary>
        /// Each numbered unit id pairs with the quantity of the same number below it.
        /// </summary>
        public int PurchUOMID1 { get; set; }
        public double PurchQtyUOM1 { get; set; }
        public int PurchUOMID2 { get; set; }
        public double PurchQtyUOM2 { get; set; }
        public int PurchUOMID3 { get; set; }
        public double PurchQtyUOM3 { get; set; }
        public int HQId { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
        /// <summary>
        /// Always false, unlike most store-group entities in this namespace, which return true.
        /// </summary>
        public bool IsPrimaryEntity => false;
    }

}
