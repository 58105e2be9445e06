/*
 * Binds one inventory count line to the UI while keeping an underlying entry record in step with
 * it. One constructor wraps an existing entry, and the other builds a fresh entry from an item.
 * Setting QuantityCounted also writes the value into the entry.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    public class PhysicalInventoryCountModel : BaseModel
    {
        private double quanityCounted;
        private DateTime? countTime;
        public PhysicalInventoryCountModel()
        {
        }

        /// <summary>
        /// Copies the counted quantity and time from the entry and moves any attached item onto
        /// this model. It then refreshes the entry's bin, price and cost from that item.
        /// </summary>
        public PhysicalInventoryCountModel(PhysicalInventoryEntryModel physicalInventoryEntry) : this()
        {
            PhysicalInventoryEntry = physicalInventoryEntry;
            QuantityCounted = PhysicalInventoryEntry.QuantityCounted;
            CountTime = PhysicalInventoryEntry.CountTime;
            if (physicalInventoryEntry.Item != null)
            {
                Item = physicalInventoryEntry.Item;
                // After this line the entry no longer references the item; only this model holds
                // it.
                physicalInventoryEntry.Item = null;
            }
            LoadItem();
        }
        public PhysicalInventoryCountModel(ItemModel item) : this()
        {
            Item = item;
            // A new entry starts from the item's current quantity, price and cost.
            PhysicalInventoryEntry = new PhysicalInventoryEntryModel()
            {
                ItemId = Item.Id,
                QuantityRefreshed = Item.Quantity,
                Price = Item.Price,
                Cost = Item.Cost
            };
            QuantityCounted = PhysicalInventoryEntry.QuantityCounted;
            CountTime = PhysicalInventoryEntry.CountTime;
        }

        public ItemModel Item { get; set; }
        public PhysicalInventoryEntryModel PhysicalInventoryEntry { get; set; }
        public double QuantityCounted {
            get
            {
                return quanityCounted;
            }
            set
            {
                quanityCounted = value;
                // Write-through to the entry requires PhysicalInventoryEntry to be set first. The
                // parameterless constructor leaves it null.
                PhysicalInventoryEntry.QuantityCounted = value;
                NotifyPropertyChanged("QuantityCounted");
            }
        }
        public DateTime? CountTime 
        {
            get
            {
                return countTime;
            }
            set
            {
                // Unlike QuantityCounted, the time is not copied back into the entry.
                countTime = value;
                NotifyPropertyChanged("CountTime");
            }
        }

        private void LoadItem()
        {
            if (Item != null)
            {
                PhysicalInventoryEntry.BinLocation = Item.BinLocation;
                PhysicalInventoryEntry.Price = Item.Price;
                PhysicalInventoryEntry.Cost = Item.Cost;
            }
        }

    }
}
