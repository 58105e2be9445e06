/*
 * Data row holding the total of one tax for a store's batch on a date, with the matching ISalesTax
 * object and ID as key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class TaxTotalsModel : BaseModel, ITaxTotals
    {
        [Key]
        public int ID { get; set; }
        public DateTime Date { get; set; }
        public int StoreID { get; set; }
        public int BatchNumber { get; set; }
        public int TaxID { get; set; }
        public decimal Total { get; set; }
        public ISalesTax SalesTax { get; set; }
    }
}
