/*
 * Records one daily sales total for a date and a store, typed both by an integer TypeID and by a
 * DailySalesType value.
 */
using System.ComponentModel.DataAnnotations;
using System;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;


namespace SelneRia.POS.Models.Transaction
{
    public class DailySalesModel : BaseModel, IDailySales
    {
        // Private Fields 

        // Public Properties 

        [Key]
        public int ID { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// TypeID and Type are independent stored properties, so setting one does not update the
        /// other.
        /// </summary>
        public int TypeID { get; set; }
        public decimal Total { get; set; }
        public int StoreID { get; set; }
        public DailySalesType Type { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
