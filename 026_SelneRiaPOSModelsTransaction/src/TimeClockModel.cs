/*
 * Records one clock entry for a cashier at a store, with a batch number. TimeOut is nullable, so
 * an entry can exist without an out time. TimeElapsed is a stored string, not worked out from the
 * two times.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class TimeClockModel : BaseModel,ITimeClock
    {
        [Key]
        // Explicitly defined
        public int ID { get; set; }
        public int StoreID { get; set; }
        public int CashierID { get; set; }
        public DateTime TimeIn { get; set; }
        public DateTime? TimeOut { get; set; }
        public int BatchNumber { get; set; }
        // Additional Data
        public string TimeElapsed { get; set; }
    }
}
