/*
 * Plain data row for a message between cashiers with no logic: sender and recipient cashier IDs,
 * store, title and text, sent and read times and a deleted flag, keyed by ID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class MessageModel : BaseModel, IMessage
    {
        public DateTime DateRead { get; set; }
        public DateTime DateSent { get; set; }
        public bool Deleted { get; set; }
        public int FromCashierID { get; set; }
        [Key]
        public int ID { get; set; }
        public int StoreID { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public int ToCashierID { get; set; }
    }
}
