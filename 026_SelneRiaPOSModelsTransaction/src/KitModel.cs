/*
 * Links a kit item ID to a component item ID with a double quantity, keyed by ID and derived from
 * CacheableModelBase.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class KitModel : CacheableModelBase, IKit
    {
        [Key]
        public int ID { get; set; }
        public int KitItemID { get; set; }
        public int ComponentItemID { get; set; }
        public double Quantity { get; set; }
    }
}
