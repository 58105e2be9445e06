/*
 * Holds one sales representative with contact details and rate figures: a fixed rate as a decimal,
 * and percentages of sale and profit as doubles. It joins store-group association: Stores yields
 * the store IDs when invoked, and the explicit IsPrimaryEntity always reports true through the
 * interface.
 */
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A sales representative (the SalesRep table).
    /// </summary>
    public class SalesRepModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        public int AutoID { get; set; }
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;
        public string EmailAddress { get; set; }
        public decimal FixedRate { get; set; }
        public int HQID { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public double PercentOfProfit { get; set; }
        public double PercentOfSale { get; set; }
        public int StoreID { get; set; }
        public string Telephone { get; set; }
        public bool Inactive { get; set; }
    }
}
