/*
 * Records one cashier shift at a store and register, with time in and time out, a profile string
 * and an hours figure.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class TimeCardModel : BaseModel, ITimeCard
    {
        [Key]
        // Explicitly defined
        public int ID { get; set; }
        public int StoreID { get; set; }
        public int RegisterID { get; set; }
        public int CashierID { get; set; }
        public DateTime TimeIn { get; set; }
        public DateTime TimeOut { get; set; }
        // Additional Data
        public string CashierProfile { get; set; }
        /// <summary>
        /// Hours is stored, not computed here from TimeIn and TimeOut, and both times are
        /// non-nullable.
        /// </summary>
        public double Hours { get; set; }

    }
}
