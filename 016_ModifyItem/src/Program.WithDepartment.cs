/*
 * Creates an item together with a new department, reads it back with the department included,
 * changes fields on both and saves them in one update. It returns whatever UpdateAsync returns.
 */
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Threading.Tasks;

namespace ModifyItem
{
    partial class Program
    {
        private static async Task<int> UpdateItemWithDepartmentAsync()
        {
            ItemModel model = InitItemModel();
            model.Department = InitDepartmentModel();

            //insert item with a new department
            int newId = await _storeEntityFramework.ItemService.CreateAsync(model);

            //get item with its department
            ItemModel update = await _storeEntityFramework.ItemService.GetAsync(newId, RelatedItem.Department);

            //update item and department
            update.Description = "these is Description - updated";
            // Adds one to the quantity that was read back, so the change can be seen against the
            // created item.
            update.Quantity += 1;
            update.Department.Name = "These is the name - updated";

            // The number UpdateAsync returns is passed back unchanged.
            return await _storeEntityFramework.ItemService.UpdateAsync(update);
        }
    }
}
