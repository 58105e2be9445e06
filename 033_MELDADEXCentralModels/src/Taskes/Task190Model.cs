/*
 * Synchronizable record of one item in one store. It compares current quantity and committed
 * quantity with values taken at a snapshot time, stores their differences, and holds the resulting
 * new values. It only holds data and computes none of these figures itself.
 */
using System;

namespace MELDADEX.Central.Models.Taskes
{
    public class Task190Model : SynchronizableModel
    {
        public int ID { get; set; }

        public int StoreID { get; set; }

        public string ItemLookupCode { get; set; }

        public string Description { get; set; }

        public DateTime SnapShotTime { get; set; }

        public double Quantity { get; set; }

        public double QuantityCommitted { get; set; }

        public double SnapShotQuantity { get; set; }

        public double SnapShotQuantityCommitted { get; set; }

        public double DifferentQuantity { get; set; }

        public double DifferentQuantityCommitted { get; set; }

        public double NewQuantity { get; set; }

        public double NewQuantityCommitted { get; set; }
    }
}
