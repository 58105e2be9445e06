using System;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.PhysicalInventoryEntry: one item of a count, with the quantity counted, the quantity
    /// on hand when the count was refreshed and the movements since the count time.
    /// </summary>
    public class PhysicalInventoryEntryModel
    {
        public int Id { get; set; }
        public int PhysicalInventoryId { get; set; }
        public int ItemId { get; set; }
        public int StoreId { get; set; }
        public DateTime? CountTime { get; set; }
        public double QuantityCounted { get; set; }
        public double QuantityRefreshed { get; set; }
        public double QuantitySold { get; set; }
        public double QuantityReturned { get; set; }
        public double QuantityXferIn { get; set; }
        public double QuantityXferOut { get; set; }
        public double QuantityAdjusted { get; set; }
        public double QuantityToOffline { get; set; }
        public double QuantityFromOffline { get; set; }
        public string BinLocation { get; set; }
        public decimal Price { get; set; }
        public decimal Cost { get; set; }
        public int ReasonCodeId { get; set; }

        public ItemModel Item { get; set; }
    }
}
