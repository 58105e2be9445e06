/*
 * Holds one alias for an item: a row keyed by ID that ties an alternative Alias text to the item
 * with that ItemID.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class AliasModel : CacheableModelBase, IAlias
    {
        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        public string Alias { get; set; }
    }
}
