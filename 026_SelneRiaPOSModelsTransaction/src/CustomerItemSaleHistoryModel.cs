/*
 * Records one sale of an item to a customer: the transaction number, customer ID and account
 * number, item ID and lookup code, time, quantity and price, as a plain data holder with no key
 * attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class CustomerItemSaleHistoryModel : BaseModel, ICustomerItemSaleHistory
    {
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
