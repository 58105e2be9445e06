/*
 * Wraps an alias record for display, exposing it with its database timestamp converted to an
 * unsigned number, and always reports that it may be cached.
 */
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Utilities;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    public class AliasDisplayModel : BaseDisplayModel<ItemModel.AliasModel>, IAliasDisplayModel
    {
        public AliasDisplayModel(ItemModel.AliasModel aliasModel)
        {
            Alias = aliasModel;
            // The byte timestamp is reversed and read as an unsigned 64-bit value. An empty array
            // gives 0, and a null aliasModel throws here.
            DBTimeStamp = DataMapping.TimeStampToULong(aliasModel.DBTimeStamp);
        }

        public AliasDisplayModel()
        {
        }

        public ItemModel.AliasModel Alias { get; set; }

        public bool CanCache => true;
        public ulong DBTimeStamp { get; set; }
    }
}
