/*
 * Holds one denomination of a tender: a description, a decimal value, a status flag and the
 * TenderID linking it to its tender. Stores yields store IDs on demand for store-group
 * association.
 */
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A denomination of a tender.
    /// </summary>
    public class TenderDenominationsModel : SynchronizableModel, Interface.IEntityStoreGroupAssociatedStores
    {
        public string Description { get; set; }
        public int TenderID { get; set; }
        public decimal Value { get; set; }
        public bool Status { get; set; }
        public Func<IEnumerable<int>> Stores { get; set; }
        bool Interface.IEntityStoreGroupAssociatedStores.IsPrimaryEntity => true;
    }
}
