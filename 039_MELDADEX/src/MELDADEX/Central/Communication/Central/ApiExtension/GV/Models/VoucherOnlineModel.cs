/*
 * Plain data holder for an online voucher record: item, voucher number, balance and last-updated
 * date, keyed by ID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV.Models
{
    public class VoucherOnlineModel
    {
        [Key]
        public int ID { get; set; }
        public int ItemId { get; set; }
        public string VoucherNumber { get; set; }
        public decimal Balance { get; set; }
        public DateTime LastUpdatedDate { get; set; }
    }

}
