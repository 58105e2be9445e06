/*
 * Synchronizable definition of a charge, with codes, descriptions, tax group, priority and an
 * inactive flag. The charge reports itself as a primary entity, and its store ids come from the
 * Stores delegate.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Framework.Attributes;

namespace MELDADEX.Central.Models.Item
{
    public class ChargesModel : SynchronizableModel, Central.Models.Interface.IEntityStoreGroupAssociatedStores
    {
        public int ID { get; set; }

        public DateTime LastUpdated { get; set; }

        [ToStringField]
        public string Code { get; set; }

        public string ExtCode { get; set; }

        public string Description { get; set; }

        public string ExtendedDescription { get; set; }

        public int TaxGroupID { get; set; }

        public int Priority { get; set; }

        public int Assignment { get; set; }

        public bool Inactive { get; set; }

        /// <summary>
        /// Expression-bodied, so it is true for every instance and cannot be set.
        /// </summary>
        public bool IsPrimaryEntity => true;

        /// <summary>
        /// The delegate runs each time it is invoked, so the store list reflects whatever it reads
        /// at that moment.
        /// </summary>
        public Func<IEnumerable<int>> Stores { get; set; }
    }
}
