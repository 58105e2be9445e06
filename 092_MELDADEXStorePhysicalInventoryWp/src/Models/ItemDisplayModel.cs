/*
 * Wraps an item record for display, with its database timestamp converted to an unsigned number,
 * an available quantity, and a flag that always allows caching.
 */
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    public class ItemDisplayModel : BaseDisplayModel<ItemModel>, IItemDisplayModel
    {
        public ItemDisplayModel(ItemModel itemModel)
        {
            Item = itemModel;
            DBTimeStamp = DataMapping.TimeStampToULong(itemModel.DBTimeStamp);

        }

        public ItemDisplayModel()
        {
        }

        public ItemModel Item { get; set; }
        /// <summary>
        /// Not set by either constructor, so it stays 0 until a caller assigns it.
        /// </summary>
        public double AvailableQuantity { get; set; }
        public bool CanCache => true;
        public ulong DBTimeStamp { get; set; }
    }

}
