/*
 * Record giving the display order and code of one attribute value in one dimension of an item
 * class. It can be tied to store groups and reports itself as a primary entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Item
{
    public class MatrixAttributeDisplayOrderModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        [Key]
        public int ID { get; set; }

        public int ItemClassID { get; set; }

        public int Dimension { get; set; }

        public string Attribute { get; set; }

        public string Code { get; set; }

        public int DisplayOrder { get; set; }

        public bool Inactive { get; set; }
        public int HQID { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }

        /// <summary>
        /// Explicit interface implementation, so the value true is reachable only through
        /// IEntityStoreGroupAssociatedStores and not on the class itself.
        /// </summary>
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;
    }
}
