namespace MELDADEX.Store.PhysicalInventoryWpfDemo.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using MELDADEX.Store.Core.EntityFramework.Models;
    using MELDADEX.Store.PhysicalInventoryWpfDemo.Base;

    public partial class PhysicalInventoryCountViewModel
    {
        /// <summary>
        /// Gives the items of a new count what the entries of a saved count are read with: their
        /// department's and category's names and their aliases.
        /// </summary>
        private void LoadItemRelatedData(ref IList<ItemModel> items)
        {
            var store = MainFactory.Instance.StoreEntityFramework;
            var departments = store.ItemService.QueryBy<DepartmentModel>("SELECT * FROM Department", null).ToDictionary(x => x.Id);
            var categories = store.ItemService.QueryBy<CategoryModel>("SELECT * FROM Category", null).ToDictionary(x => x.Id);
            var aliases = store.AliasService.GetMulti("%").ToLookup(x => x.ItemId);
            foreach (var item in items)
            {
                item.Department = item.DepartmentId.HasValue && departments.ContainsKey(item.DepartmentId.Value) ? departments[item.DepartmentId.Value] : null;
                item.Category = item.CategoryId.HasValue && categories.ContainsKey(item.CategoryId.Value) ? categories[item.CategoryId.Value] : null;
                item.Aliases = aliases[item.Id].ToList();
            }
        }
    }
}
