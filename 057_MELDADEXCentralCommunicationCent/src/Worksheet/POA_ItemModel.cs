/*
 * Data holder for an item's purchase settings: tax group, reorder flag, units of measure, and
 * three numbered purchase unit and quantity pairs with their identifiers. It neither derives from
 * WorksheetModelBase nor carries mapping attributes.
 */
using System;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class POA_ItemModel
    {
        public Guid SyncGuid { get; set; }
        public int ID { get; set; }
        public string ExtCode { get; set; }
        public int TaxGroupID { get; set; }
        public short ChildReorder { get; set; }
        public int UnitOfMeasure { get; set; }
        public DateTime LastUpdated { get; set; }
        public int PurchaseUOM { get; set; }
        public int PurchUOMID1 { get; set; }
        public double PurchQtyUOM1 { get; set; }
        public int PurchUOMID2 { get; set; }
        public double PurchQtyUOM2 { get; set; }
        public int PurchUOMID3 { get; set; }
        public double PurchQtyUOM3 { get; set; }
        public int HQId { get; set; }
    }
}
