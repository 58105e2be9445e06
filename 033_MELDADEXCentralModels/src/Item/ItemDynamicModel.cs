/*
 * Holds one item's per-store values as a synchronizable record: quantities, reorder levels, tax,
 * prices, cost, sale and buydown data. It also keeps a parallel set of SnapShot and Delta values.
 * CloneAsItem projects the current, non-snapshot values onto a new ItemModel, using ItemID as the
 * item's ID and the caller's sync guid. The store row's own ID and StoreID, MSRP aside, are left
 * out of that projection, as are every SnapShot and Delta field. So the snapshot state must be
 * read from this model and not from the returned item.
 */
using System;

namespace MELDADEX.Central.Models.Item
{
    public class ItemDynamicModel : SynchronizableModel
    {
        public int ID { get; set; }

        public int ItemID { get; set; }

        public int StoreID { get; set; }

        public int TaxID { get; set; }

        public double Quantity { get; set; }

        public double QuantityCommitted { get; set; }

        public double ReorderPoint { get; set; }

        public double RestockLevel { get; set; }

        public DateTime? LastReceived { get; set; }

        public DateTime? LastSold { get; set; }

        //For remote update
        public double SnapShotQuantity { get; set; }
        public double SnapShotQuantityCommitted { get; set; }
        /// <summary>
        /// Delta values sit beside the SnapShot values, but no code shown here computes or reads
        /// them.
        /// </summary>
        public double DeltaQuantity { get; set; }
        public double DeltaQuantityCommitted { get; set; }
        public DateTime? SnapShotTime { get; set; }
        public decimal SnapShotPrice { get; set; }
        public decimal SnapShotPriceA { get; set; }
        public decimal SnapShotPriceB { get; set; }
        public decimal SnapShotPriceC { get; set; }
        public decimal SnapShotSalePrice { get; set; }

        public DateTime? SnapShotSaleStartDate { get; set; }
        public DateTime? SnapShotSaleEndDate { get; set; }
        public decimal SnapShotCost { get; set; }
        public decimal SnapShotLastCost { get; set; }
        public decimal SnapShotReplacementCost { get; set; }
        public decimal SnapShotPriceLowerBound { get; set; }
        public decimal SnapShotPriceUpperBound { get; set; }
        public double SnapShotReorderPoint { get; set; }
        public double SnapShotRestockLevel { get; set; }
        public int SnapShotTaxID { get; set; }

        public decimal Price { get; set; }

        public decimal Cost { get; set; }

        public decimal PriceLevelA { get; set; }

        public decimal PriceLevelB { get; set; }

        public decimal PriceLevelC { get; set; }

        public decimal MSRP { get; set; }

        public decimal SalePrice { get; set; }

        public int SaleType { get; set; }

        public DateTime? SaleStartDate { get; set; }

        public DateTime? SaleEndDate { get; set; }

        public decimal LowerBound { get; set; }

        public decimal UpperBound { get; set; }

        public decimal BuydownPrice { get; set; }

        public double BuydownQuantity { get; set; }

        /// <summary>
        /// The item as this store sees it: the store's prices, costs, tax, sale and quantities
        /// under the item's sync guid.
        /// </summary>
        public ItemModel CloneAsItem(Guid itemSyncGuid)
        {
            // Several names change on the way across: PriceLevelA, PriceLevelB and PriceLevelC
            // become PriceA, PriceB and PriceC, and LowerBound and UpperBound become
            // PriceLowerBound and PriceUpperBound. SaleType is cast straight from int to the enum.
            // A C# enum cast does no range check, so an undefined number passes through unchanged.
            return new ItemModel
            {
                ID = ItemID,
                SyncGuid = itemSyncGuid,
                TaxID = TaxID,
                Quantity = Quantity,
                QuantityCommitted = QuantityCommitted,
                ReorderPoint = ReorderPoint,
                RestockLevel = RestockLevel,
                LastReceived = LastReceived,
                LastSold = LastSold,
                Price = Price,
                Cost = Cost,
                PriceA = PriceLevelA,
                PriceB = PriceLevelB,
                PriceC = PriceLevelC,
                MSRP = MSRP,
                SalePrice = SalePrice,
                SaleType = (Enums.SaleType)SaleType,
                SaleStartDate = SaleStartDate,
                SaleEndDate = SaleEndDate,
                PriceLowerBound = LowerBound,
                PriceUpperBound = UpperBound,
                BuydownPrice = BuydownPrice,
                BuydownQuantity = BuydownQuantity
            };
        }
    }
}
