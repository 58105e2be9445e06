/*
 * Links a cashier to a POS role and a manager role for synchronization, as a non-primary
 * store-group entity. The two subclasses add no members, so they differ only by type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Security
{
    public class MELDADEX_LoginRoleModel : Models.SynchronizableModel, MELDADEX.Central.Models.Interface.IEntityStoreGroupAssociatedStores
    {
        [Key]
        public int ID { get; set; }

        public int CashierID { get; set; }

        public int PosRoleID { get; set; }

        public int ManagerRoleID { get; set; }

        public DateTime LastUpdated
        {
            get; set;
        }

        /// <summary>
        /// Always false, so this link never counts as a primary entity.
        /// </summary>
        public bool IsPrimaryEntity => false;

        public Func<IEnumerable<int>> Stores { get; set; }
    }

    public class MELDADEX_LoginRoleFullManagerAccess : MELDADEX_LoginRoleModel
    {

    }

    public class MELDADEX_LoginRoleFixedAccess : MELDADEX_LoginRoleModel
    {

    }
}
