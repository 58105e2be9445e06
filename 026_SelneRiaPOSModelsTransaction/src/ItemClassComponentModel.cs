/*
 * Component row with no logic: owning item class and item IDs, a float quantity and price, detail
 * strings and a last-updated time, with ID as key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    /// <summary>A component item of a matrix item class (the ItemClassComponent table).</summary>
    public class ItemClassComponentModel : BaseModel, IItemClassComponent
    {
        [Key]
        public int ID { get; set; }
        public int ItemClassID { get; set; }
        public int ItemID { get; set; }
        public float Quantity { get; set; }
        /// <summary>
        /// The three detail strings are independent; nothing here validates or combines them.
        /// </summary>
        public string Detail1 { get; set; }
        public string Detail2 { get; set; }
        public string Detail3 { get; set; }
        public DateTime LastUpdated { get; set; }
        public float Price { get; set; }
    }
}
