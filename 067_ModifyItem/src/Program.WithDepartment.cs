/*
 * Creates an item with a department, reads it back with its department included, and changes its
 * description, quantity and department name. It returns the result of the update.
 */
using MELDADEX.Store.Core.EntityFramework.Enums;

namespace ModifyItem
{
    partial class Program
    {
        private static int UpdateItemWithDepartment()
        {
            var itemModel = InitItemModel();
            itemModel.Department = InitDepartmentModel();
            var itemID = _storeEntityFramework.ItemService.Create(itemModel);

            // RelatedItem.Department asks Get to include the department, so item.Department is
            // populated before its Name is changed below.
            var item = _storeEntityFramework.ItemService.Get(itemID, RelatedItem.Department);
            item.Description = "these is Description - updated";
            item.Quantity += 1;
            item.Department.Name = "These is the name - updated";

            return _storeEntityFramework.ItemService.Update(item);
        }
    }
}
