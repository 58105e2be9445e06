/*
 * Runs three delete scenarios against an item store opened with a fixed connection string. Main
 * builds the shared store object first, and each scenario then creates a fresh item and deletes it
 * through ItemService. The scenarios delete by ID, by lookup code, and by ID with the force flag
 * set on an item that has a department. GetUniqueKey gives each item and department a random code.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;

namespace RemoveItem
{
    class Program
    {
        private static string connectionString = @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=nonsense;";

        /// <summary>
        /// Shared store used by every scenario; Main must assign it before any scenario method
        /// runs.
        /// </summary>
        static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            int result = DeleteItem();
            int result1 = DeleteItemByCode();
            int result3 = DeletItemWithForce();
        }

        /// <summary>
        /// Builds an item with fixed text, stock type, quantity 1000 and price 500. Only the lookup
        /// code varies between calls.
        /// </summary>
        static ItemModel InitItemModel()
        {
            ItemModel model = new ItemModel()
            {
                ItemLookupCode = GetUniqueKey(10),
                Description = "these is Description",
                SubDescription1 = "these is SubDescription1",
                SubDescription2 = "these is SubDescription2",
                SubDescription3 = "these is SubDescription3",
                ItemType = MELDADEX.Store.Core.EntityFramework.Enums.ItemType.Stock,
                DateCreated = DateTime.Now,
                Quantity = 1000,
                Price = 500

            };
            return model;
        }
        static DepartmentModel InitDepartmentModel()
        {
            DepartmentModel model = new DepartmentModel()
            {
                Code = GetUniqueKey(10),
                Name = "These is the name"

            };
            return model;
        }
        static int DeleteItem()
        {
            ItemModel model = InitItemModel();
            int itemID =  _storeEntityFramework.ItemService.Create(model);

            return _storeEntityFramework.ItemService.Delete(itemID, false);

        }
        /// <summary>
        /// Finds the item to delete by the random lookup code that was given to it at creation.
        /// </summary>
        static int DeleteItemByCode()
        {
            ItemModel model = InitItemModel();
            int itemID = _storeEntityFramework.ItemService.Create(model);

            return _storeEntityFramework.ItemService.Delete(model.ItemLookupCode, false);

        }

        /// <summary>
        /// Attaches a new department before creating the item, then deletes it with the force flag
        /// set to true.
        /// </summary>
        static int DeletItemWithForce()
        {
            ItemModel model = InitItemModel();
            model.Department = InitDepartmentModel();
            int itemID = _storeEntityFramework.ItemService.Create(model);

            return _storeEntityFramework.ItemService.Delete(itemID, true);

        }

        /// <summary>
        /// Creates a unique key.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <param name="bToUpper">if set to <c>true</c> [b to upper].</param>
        static string GetUniqueKey(int length = 10, bool bToUpper = true)
        {
            var guidString = string.Empty;

            // Each pass appends the hash code of a new GUID string in hex, which is at most eight
            // characters. For a length of 10, two passes give up to 16 characters.
            while (guidString.Length < length)
                guidString += Guid.NewGuid().ToString().GetHashCode().ToString("x");

            // With a length of zero or less the loop never runs, so this throws.
            if (length <= 0 || length > guidString.Length)
                throw new ArgumentException("Length must be between 1 and " + guidString.Length);

            var tempString = guidString.Substring(0, length);
            return bToUpper ? tempString.ToUpper() : tempString;
        }
    }
}
