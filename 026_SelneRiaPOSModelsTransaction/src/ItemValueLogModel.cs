/*
 * Logs one change to an item amount: the kind of amount as a string, the old and new values, the
 * store and the time of the update, keyed by ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class ItemValueLogModel : CacheableModelBase, IItemValueLog
    {
        // Private Fields 

        // Public Properties 
        public string AmountType { get; set; }
        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        public DateTime LastUpdated { get; set; }
        /// <summary>
        /// The difference is not stored; it is NewAmount minus OldAmount, so 12.5 and 10 give 2.5.
        /// </summary>
        public double NewAmount { get; set; }
        public double OldAmount { get; set; }
        public int StoreID { get; set; }


        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
