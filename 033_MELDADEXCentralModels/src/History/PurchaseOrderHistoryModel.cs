/*
 * Flat, synchronizable record of a purchase order header: key, number, status codes as integers,
 * supplier and purchaser identities, addresses and dates, with no logic.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.History
{
    public class PurchaseOrderHistoryModel : SynchronizableModel
    {
        /// <summary>
        /// Key marks ID as the primary key for frameworks that read data annotations.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public string Number { get; set; }
        public int Status { get; set; }
        public int DelStatus { get; set; }
        public int InvStatus { get; set; }
        public int DocSource { get; set; }
        public int DocOption { get; set; }
        public int SupplierID { get; set; }
        public string SupplierCode { get; set; }
        public string SupplierName { get; set; }
        public string SupplierDocNo { get; set; }
        public string AddrTo { get; set; }
        public string ShipTo { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime RequiredDate { get; set; }
        public string Reference { get; set; }
        public int PurchaserID { get; set; }
        public string PurchaserCode { get; set; }
    }
}
