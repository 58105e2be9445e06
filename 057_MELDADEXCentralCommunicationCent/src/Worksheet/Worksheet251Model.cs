/*
 * Maps a price-change worksheet row onto the Item table. ItemSyncGuid is written as column
 * SyncGuid. Several price properties are renamed, for example PriceLevelA to PriceA and LowerBound
 * to PriceLowerBound. Attributes without a Field argument fall back to the property name, so Cost
 * maps to Cost. ItemID has no attribute and never becomes a job column.
 */
namespace MELDADEX.Central.Communication.Central.Worksheet
{
    [JobTableMapping(Table = "Item")]
    public class Worksheet251Model : WorksheetModelBase
    {
        /// <summary>
        /// Not mapped, so GetFieldMapping skips it.
        /// </summary>
        public int ItemID { get; set; }
        [JobFieldMapping(Field = "SyncGuid")]
        public Guid ItemSyncGuid { get; set; }
        [JobFieldMapping(Field = "SaleType")]
        public int SaleType { get; set; }
        [JobFieldMapping(Field ="Price")]
        public Decimal Price { get; set; }
        [JobFieldMapping]
        public Decimal Cost { get; set; }
        /// <summary>
        /// The three price levels map to columns PriceA, PriceB and PriceC.
        /// </summary>
        [JobFieldMapping(Field = "PriceA")]
        public Decimal PriceLevelA { get; set; }
        [JobFieldMapping(Field = "PriceB")]
        public Decimal PriceLevelB { get; set; }
        [JobFieldMapping(Field = "PriceC")]
        public Decimal PriceLevelC { get; set; }
        [JobFieldMapping]
        public Decimal MSRP { get; set; }
        [JobFieldMapping]
        public Decimal SalePrice { get; set; }
        [JobFieldMapping]
        public DateTime? SaleStartDate { get; set; }
        [JobFieldMapping]
        public DateTime? SaleEndDate { get; set; }
        [JobFieldMapping(Field = "PriceLowerBound")]
        public Decimal LowerBound { get; set; }
        [JobFieldMapping(Field = "PriceUpperBound")]
        public Decimal UpperBound {  get; set; }
        [JobFieldMapping]
        public Decimal BuydownPrice { get; set; }
        [JobFieldMapping]
        public double BuydownQuantity { get; set; }
        [JobFieldMapping]
        public DateTime LastUpdated { get; set; }
    }
}
