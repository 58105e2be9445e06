/*
 * Data row of one tender's totals in a batch: open, shift and close amounts in local and foreign
 * form, a count, a shift rounding error and the amount tendered, with loaded Batch and Tender
 * objects and ID as key.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class TenderTotalsModel : BaseModel, ITenderTotals
    {
        public int StoreID { get; set; }
        public int BatchNumber { get; set; }
        public int TenderID { get; set; }
        public decimal Open { get; set; }
        public decimal Shift { get; set; }
        public decimal Close { get; set; }
        public int Count { get; set; }
        public decimal OpenForeign { get; set; }
        public decimal CloseForeign { get; set; }
        public decimal ShiftForeign { get; set; }
        public decimal ShiftRoundingError { get; set; }
        [Key]
        public int ID { get; set; }
        public IBatch Batch { get; set; }
        public ITender Tender { get; set; }
        public decimal AmountTendered { get; set; }
    }
}
