/*
 * Cacheable display model contract that wraps a single item alias record from the store models.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    public interface IAliasDisplayModel : ICacheableModel
    {
        ItemModel.AliasModel Alias { get; set; }
    }
}
