/*
 * Cacheable data row for one denomination of a tender: the tender's ID, a description and a
 * decimal value, keyed by ID.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class TenderDenominationsModel : CacheableModelBase, ITenderDenominations
    {
        [Key]
        public int ID { get; set; }
        public int TenderID { get; set; }
        public string Description { get; set; }
        public decimal Value { get; set; }
    }
}
