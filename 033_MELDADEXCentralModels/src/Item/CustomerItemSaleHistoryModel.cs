/*
 * Plain record of one item sold on one transaction to one customer, holding both a numeric ID and
 * a text code for the customer and for the item; it has no [Key] and raises no change
 * notifications.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Item {
    public class CustomerItemSaleHistoryModel : SynchronizableModel {
        public int TransactionNumber { get; set; }
        public string AccountNumber { get; set; }
        public string ItemLookupCode { get; set; }
        public int CustomerID { get; set; }
        public int ItemID { get; set; }
        public DateTime Time { get; set; }
        public double Quantity { get; set; }
        public decimal Price { get; set; }
    }
}
