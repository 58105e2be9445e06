/*
 * Three helpers each fetch one ItemModel by id through the shared ItemService.Get. They differ
 * only in how many RelatedItem values they pass along with the id: Department alone, then Category
 * added, then Kits added.
 */
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace SelectSingleItem
{
    internal partial class Program
    {
        /// <summary>
        /// Passes the id plus RelatedItem.Department, so Get is asked to return the item with its
        /// department as well.
        /// </summary>
        private static ItemModel GetByIdIncludingDepartment(int itemId)
        {
            return _storeEntityFramework.ItemService.Get(itemId, RelatedItem.Department);
        }

        /// <summary>
        /// Passes the same id with Department and Category. Any change to the Get signature affects
        /// all three helpers alike.
        /// </summary>
        private static ItemModel GetByIdIncludingDepartment_Category(int itemId)
        {
            return _storeEntityFramework.ItemService.Get(itemId, RelatedItem.Department, RelatedItem.Category);
        }

        /// <summary>
        /// Passes Department, Category and Kits, the widest request of the three.
        /// </summary>
        private static ItemModel GetByIdIncludingDepartment_Category_Kits(int itemId)
        {
            return _storeEntityFramework.ItemService.Get(itemId, RelatedItem.Department, RelatedItem.Category, RelatedItem.Kits);
        }
    }
}
