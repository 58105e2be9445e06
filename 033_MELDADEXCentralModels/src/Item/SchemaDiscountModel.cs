/*
 * Holds the current discount level and sixteen prices, laid out as four tiers with plain, A, B and
 * C variants. These match QuantityDiscountModel's price fields, but there are no quantities, no
 * key and no ID.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;

namespace MELDADEX.Central.Models.Item
{
    public class SchemaDiscountModel:SynchronizableModel, IEntityStoreGroupAssociatedStores
    {
        public SchemaDicountLevel CurrentSchemaDicountLevel { get; set; }
        public decimal Price1 { get; set; }
        public decimal Price1A { get; set; }
        public decimal Price1B { get; set; }
        public decimal Price1C { get; set; }
        public decimal Price2 { get; set; }
        public decimal Price2A { get; set; }
        public decimal Price2B { get; set; }
        public decimal Price2C { get; set; }
        public decimal Price3 { get; set; }
        public decimal Price3A { get; set; }
        public decimal Price3B { get; set; }
        public decimal Price3C { get; set; }
        public decimal Price4 { get; set; }
        public decimal Price4A { get; set; }
        public decimal Price4B { get; set; }
        public decimal Price4C { get; set; }

        /// <summary>
        /// Get-only auto-property with no initializer, and no constructor here sets it, so it
        /// always reads false.
        /// </summary>
        public bool IsPrimaryEntity { get; }
        public Func<IEnumerable<int>> Stores { get; set; }
    }
}
