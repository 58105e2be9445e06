/*
 * Plain inventory record with no logic: integer references to store, item, detail, reason code and
 * purchase order, a float quantity, a comment and date, and an ISerial object, with ID as key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class InventoryOfflineModel : BaseModel, IInventoryOffline
    {
        [Key]
        public int ID { get; set; }
        public int StoreID { get; set; }
        public int ItemID { get; set; }
        public int DetailID { get; set; }
        public int ReasonCodeID { get; set; }
        public float Quantity { get; set; }
        public string Comment { get; set; }
        public int PurchaseOrderID { get; set; }
        public DateTime Date { get; set; }
        public ISerial Serial { get; set; }
    }
}
