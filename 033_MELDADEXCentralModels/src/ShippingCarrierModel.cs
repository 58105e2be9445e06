/*
 * Holds one shipping carrier, with its code, name and three web addresses. It takes part in
 * store-group association: Stores supplies store IDs on demand, and IsPrimaryEntity is always true
 * through the interface.
 */
using System.Collections.Generic;
using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A shipping carrier.
    /// </summary>
    public class ShippingCarrierModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Name { get; set; }
        public string ShippingURL { get; set; }
        public string TrackingURL { get; set; }
        public string URL { get; set; }
        public string Code { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;

        /// <summary>
        /// The names of the grid columns that show this model.
        /// </summary>
        public static class Property
        {
            public const string ID = "ID";
            public const string Name = "Name";
            public const string Code = "Code";
            public const string LastUpdated = "LastUpdated";
            public const string ShippingURL = "ShippingURL";
            public const string TrackingURL = "TrackingURL";
            public const string URL = "URL";
        }
    }
}
