/*
 * Creates an inventory item through the store's Entity Framework service, reads it back by its id,
 * changes its description and quantity, and saves it again. Main must build the shared static
 * service before any helper runs, since the helpers call through it. GetUniqueKey supplies a fresh
 * random lookup code for each new record.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;

namespace ModifyItem
{
    partial class Program
    {
        static string connectionString = @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=YOUR_PASSWORD;";
        /// <summary>
        /// Stays null until Main assigns it, so the helpers below would fail if called first.
        /// </summary>
        static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            var itemId = UpdateItem();
            var itemWithDepId = UpdateItemWithDepartment();
        }

        private static ItemModel InitItemModel()
        {
            var itemModel = new ItemModel
            {
                ItemLookupCode = GetUniqueKey(),
                Description = "these is Description",
                SubDescription1 = "these is SubDescription1",
                SubDescription2 = "these is SubDescription2",
                SubDescription3 = "these is SubDescription3",
                ItemType = ItemType.Inventory,
                DateCreated = DateTime.Now,
                Quantity = 1000,
                Price = 500
            };
            return itemModel;
        }

        private static DepartmentModel InitDepartmentModel()
        {
            var dep = new DepartmentModel
            {
                Code = GetUniqueKey(),
                Name = "These is the name"
            };
            return dep;
        }

        private static int UpdateItem()
        {
            var itemModel = InitItemModel();
            var itemID = _storeEntityFramework.ItemService.Create(itemModel);

            // Reloads the stored item by the id Create returned, so Update receives that record
            // rather than the unsaved model.
            var item = _storeEntityFramework.ItemService.Get(itemID);
            item.Description = "these is Description - updated";
            // With the initial quantity of 1000, the saved value becomes 1001.
            item.Quantity += 1;

            return _storeEntityFramework.ItemService.Update(item);
        }

        private static string GetUniqueKey(int length = 10, bool bToUpper = true)
        {
            string guidResult = string.Empty;
            // Appends the hex form of random hash codes, up to eight characters each, until there
            // are at least length characters; for length 10 this takes two or more passes.
            while (guidResult.Length < length)
                guidResult += Guid.NewGuid().ToString().GetHashCode().ToString("x");

            // For a length of zero or less the loop never runs, so this throws.
            if (length <= 0 || length > guidResult.Length)
                throw new ArgumentException("Length must be between 1 and " + guidResult.Length);

            string result = guidResult.Substring(0, length);
            return bToUpper == true ? result.ToUpper() : result;
        }
    }
}
