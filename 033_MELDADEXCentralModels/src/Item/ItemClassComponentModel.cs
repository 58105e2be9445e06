/*
 * Component row of an item class: it links ItemClassID to ItemID and carries up to three detail
 * strings, plus its own price, quantity, description and lookup code. Stores is public, so it can
 * be set on the class itself, while IsPrimaryEntity is explicit and always true. Deleted is an
 * int, not a bool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Interface;

namespace MELDADEX.Central.Models.Item
{
    public class ItemClassComponentModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        [Key]
        public int ID { get; set; }
        public string Detail1 { get; set; }
        public string Detail2 { get; set; }
        public string Detail3 { get; set; }
        public int ItemClassID { get; set; }
        public int ItemID { get; set; }
        public DateTime LastUpdated { get; set; }
        public decimal Price { get; set; }
        public double Quantity { get; set; }
        public string Description { get; set; }
        public string ItemLookupCode { get; set; }
        public int Deleted { get; set; }
        
        public Func<IEnumerable<int>> Stores { get; set; }
        bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity
        {
            get { return true; }
        }
    }
}
