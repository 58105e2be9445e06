/*
 * Cacheable data row for one sales rep with no logic: store and HQID references, number, name,
 * contact details and a last-updated time, keyed by ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class SalesRepModel : CacheableModelBase, ISalesRep
    {
        public int HQID { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Number { get; set; }
        public int StoreID { get; set; }
        [Key]
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The percentages are floats while FixedRate is decimal; nothing here combines them into a
        /// commission.
        /// </summary>
        public float PercentOfSale { get; set; }
        public float PercentOfProfit { get; set; }
        public decimal FixedRate { get; set; }
        public string EmailAddress { get; set; }
        public string Telephone { get; set; }
    }
}
