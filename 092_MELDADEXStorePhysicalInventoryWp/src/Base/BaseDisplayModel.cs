using SelneRia.POS.Core.Shared.BaseClasses;

namespace MELDADEX.Store.PhysicalInventoryWpfDemo.Base
{
    /// <summary>
    /// A model that shows a row of the store data layer (a T) and can be held in a factory's cache.
    /// </summary>
    public abstract class BaseDisplayModel<T> : BaseModel
    {
    }
}
