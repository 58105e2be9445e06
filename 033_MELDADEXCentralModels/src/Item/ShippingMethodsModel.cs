/*
 * Record for a shipping method with a name, code and inactive flag. It is tied to store groups
 * through members that are reachable only via the interface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Item
{
    public class ShippingMethodsModel : SynchronizableModel, Central.Models.Interface.IEntityStoreGroupAssociatedStores
    {
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public bool Inactive { get; set; }

        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;

        /// <summary>
        /// Explicit interface property, so callers must cast to IEntityStoreGroupAssociatedStores
        /// to set or read the store delegate.
        /// </summary>
        Func<IEnumerable<int>> Interface.IEntityStoreGroupAssociatedStores.Stores { get; set; }
    }
}
