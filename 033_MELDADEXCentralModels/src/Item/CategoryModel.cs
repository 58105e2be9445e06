/*
 * Category record keyed by ID and linked to a department through DepartmentID, with Code marked
 * [ToStringField]. Both interface members are implemented explicitly, so IsPrimaryEntity (always
 * true) and the Stores delegate are reachable only through an IEntityStoreGroupAssociatedStores
 * reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Item
{
    public class CategoryModel : SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        public int HQID { get; set; }

        [Key]
        public int ID { get; set; }

        public int DepartmentID { get; set; }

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
