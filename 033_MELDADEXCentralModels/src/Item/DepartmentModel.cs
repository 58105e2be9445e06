/*
 * Department record keyed by ID with an HQID, a Name and a Code marked [ToStringField]; unlike
 * CategoryModel it has no parent link. IsPrimaryEntity (always true) and Stores are explicit
 * interface members, reachable only through an IEntityStoreGroupAssociatedStores reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Item
{
    public class DepartmentModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        public int HQID { get; set; }

        [Key]
        public int ID { get; set; }

        public string Name { get; set; }
        [ToStringField]
        public string Code { get; set; }

        bool IEntityStoreGroupAssociatedStores.IsPrimaryEntity
        {
            get { return true; }
        }
        Func<IEnumerable<int>> IEntityStoreGroupAssociatedStores.Stores { get; set; }
    }
}
