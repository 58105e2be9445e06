using System;
using System.Collections.Generic;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Item
{
    /// <summary>
    /// Supplier purchasing settings such as purchaser, shipping, pay terms and minimum order value.
    /// The interface members are explicit, and this entity reports itself as primary.
    /// </summary>
    public class POA_SupplierModel : SynchronizableModel, Central.Models.Interface.IEntityStoreGroupAssociatedStores
    {
        public int ID { get; set; }
        [IgnoreField]
        public byte[] DBTimeStamp { get; set; }
        public string ExtCode { get; set; }
        public int GroupID { get; set; }
        public int TaxGroupID { get; set; }
        public int PurchaserID { get; set; }
        public int ShipViaID { get; set; }
        public int PayTermID { get; set; }
        public decimal MinOrderValue { get; set; }
        public bool Inactive { get; set; }
        public int HQId { get; set; }
        Func<IEnumerable<int>> Interface.IEntityStoreGroupAssociatedStores.Stores { get; set; }
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;
    }
}
