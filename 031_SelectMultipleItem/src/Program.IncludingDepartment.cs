/*
 * Three lookups fetch the items matching a lookup code or description through
 * ItemService.GetMulti, each loading more related data: department; department and category; or
 * department, category and kit.
 */
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Collections.Generic;

namespace SelectMultipleItem {
    internal partial class Program {

        private static IList<ItemModel> GetMultiIncludingDepartment(string itemLookupCodeOrDescription) {
            // All three read the shared static _storeEntityFramework, so it must be set before any
            // of them is called; the list comes back exactly as GetMulti returns it.
            return _storeEntityFramework.ItemService.GetMulti(itemLookupCodeOrDescription, RelatedItem.Department);
        } // GetMultiIncludingDepartment

        private static IList<ItemModel> GetByMultiIncludingDepartment_Category(string itemLookupCodeOrDescription) {
            return _storeEntityFramework.ItemService.GetMulti(itemLookupCodeOrDescription, RelatedItem.Department, RelatedItem.Category);
        } // GetByMultiIncludingDepartment_Category

        private static IList<ItemModel> GetByMultiIncludingDepartment_Category_Kits(string itemLookupCodeOrDescription) {
            return _storeEntityFramework.ItemService.GetMulti(itemLookupCodeOrDescription, RelatedItem.Department, RelatedItem.Category, RelatedItem.Kit);
        } // GetByMultiIncludingDepartment_Category_Kits

    } // Program
} // SelectMultipleItem
