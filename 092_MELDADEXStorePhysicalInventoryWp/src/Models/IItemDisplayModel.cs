/*
 * Cacheable display model contract that wraps a single store item model.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Models
{
    public interface IItemDisplayModel : ICacheableModel
    {
        ItemModel Item { get; set; }
    }
}
