/*
 * Record for one alternate lookup code of an item that can be tied to store groups. Stores
 * supplies the store ids when it is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Item
{
    public class AliasModel : SynchronizableModel, Central.Models.Interface.IEntityStoreGroupAssociatedStores
    {
        [Key]
        public int ID { get; set; }

        public int ItemID { get; set; }

        [ToStringField(DisplayName = "Alias")]
        public string Alias { get; set; }

        /// <summary>
        /// Getter-only and never assigned here, so it always reads false.
        /// </summary>
        public bool IsPrimaryEntity { get; }

        [IgnoreField]
        public Func<IEnumerable<int>> Stores { get; set; }
        public bool IsDeleted { get; set; }
    }
}
