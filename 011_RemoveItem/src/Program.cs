/*
 * Exercises three ways of removing a store item. Each scenario builds a fresh item with a random
 * lookup code, creates it through the shared item service, then deletes it by the new id, by
 * lookup code, or by id with true as the second argument after attaching a new department.
 * MainAsync runs the scenarios one after another on one service instance.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace RemoveItem
{
    class Program
    {
        static string connectionString = @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=YOUR_PASSWORD;";
        /// <summary>
        /// Set once in MainAsync; every scenario method uses it, so they must run only after that
        /// assignment.
        /// </summary>
        static MELDADEXStoreEntityFramework _storeEntityFramework = null;
        static void Main(string[] args)
        {
            // GetResult blocks until the async work ends and rethrows its exception directly, not
            // wrapped in an AggregateException.
            MainAsync(args).GetAwaiter().GetResult();
        }
        static async Task MainAsync(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);
            int retVal = await DeleteItemAsync();
            int reVal = await DeleteItemByCodeAsync();
            int value = await DeletItemWithForceAsync();
        }

        private static ItemModel InitItemModel()
        {
            ItemModel model = new ItemModel()
            {
                ItemLookupCode = GetUniqueKey(10, true),
                Description = "these is Description",
                SubDescription1 = "these is SubDescription1",
                SubDescription2 = "these is SubDescription2",
                SubDescription3 = "these is SubDescription3",
                ItemType = ItemType.Stock,
                DateCreated = DateTime.Now,
                Quantity = 1000.0,
                Price = 500.0m,
            };
            return model;
        }
        private static DepartmentModel InitDepartmentModel()
        {
            DepartmentModel model = new DepartmentModel()
            {
                Code = GetUniqueKey(10, true),
                Name = "These is the name"
            };
            return model;
        }

        private static async Task<int> DeleteItemAsync()
        {
            ItemModel model = InitItemModel();
            int newId = await _storeEntityFramework.ItemService.CreateAsync(model);
            return await _storeEntityFramework.ItemService.DeleteAsync(newId, false);
        }
        private static async Task<int> DeleteItemByCodeAsync()
        {
            ItemModel model = InitItemModel();
            int newId = await _storeEntityFramework.ItemService.CreateAsync(model);
            // The lookup code stored on the model picks the row here, so the created id is not
            // used.
            return await _storeEntityFramework.ItemService.DeleteAsync(model.ItemLookupCode, false);
        }
        private static async Task<int> DeletItemWithForceAsync()
        {
            ItemModel model = InitItemModel();
            model.Department = InitDepartmentModel();
            int newId = await _storeEntityFramework.ItemService.CreateAsync(model);
            return await _storeEntityFramework.ItemService.DeleteAsync(newId, true);
        }

        private static string GetUniqueKey(int length = 10, bool bToUpper = true)
        {
            string pool = string.Empty;
            // Each pass adds the hex of one GUID string's 32-bit hash, at most 8 characters; for
            // length 10, two passes of 8 give 16, and the first 10 are kept.
            while (pool.Length < length)
                pool += System.Guid.NewGuid().ToString().GetHashCode().ToString("x");
            // Only a length of zero or less reaches the throw, since the loop then never runs and
            // the message reads "between 1 and 0".
            if (length <= 0 || length > pool.Length)
                throw new ArgumentException("Length must be between 1 and " + pool.Length);
            var res = pool.Substring(0, length);
            return bToUpper ? res.ToUpper() : res;
        }
    }
}
