using System;
using System.Threading.Tasks;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace InsertItem
{
    class Program
    {
        static string connectionString = @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=nonsense;";
        static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        /// <summary>
        /// GetAwaiter().GetResult() blocks the console thread until all three inserts finish, and
        /// rethrows the original exception rather than an AggregateException.
        /// </summary>
        static void Main(string[] args)
        {
            Program.MainAsync(args).GetAwaiter().GetResult();
        }
        private static async Task MainAsync(string[] args)
        {
            // The create methods read this static field, so it must be assigned before any of them
            // runs.
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);
            // The inserts run one after another; an exception stops the ones after it.
            var returnValue = await CreateNewItemAsync();
            var x = await CreateNewItemWithLinkedDepartmentIdAsync();
            var xx = await CreateNewItemWithCreateNewDepartmentAsync();
        }
        static ItemModel InitItemModel()
        {
            var model = new ItemModel()
            {
                ItemLookupCode = GetUniqueKey(10), //This has to be unique
                Description = "these is Description", //This is depend on your database see other entities null able or not
                SubDescription1 = "these is SubDescription1", //This is depend on your database see other entities null able or not
                SubDescription2 = "these is SubDescription2", //This is depend on your database see other entities null able or not
                SubDescription3 = "these is SubDescription3", //This is depend on your database see other entities null able or not
                ItemType = ItemType.Negotiable,
                DateCreated = DateTime.Now, //This is depend on your database see other entities null able or not
                Quantity = 1000, //This is depend on your database see other entities null able or not
                Price = 500 //This is depend on your database see other entities null able or not
            };

            return model;
        }

        static DepartmentModel InitDepartmentModel()
        {
            var model = new DepartmentModel()
            {
                Code = GetUniqueKey(10), //This has to be unique
                Name = "These is the name" //This can be null or not depend on your database
            };

            return model;
        }

        static async Task<int> CreateNewItemAsync()
        {
            var model = InitItemModel();

            return await _storeEntityFramework.ItemService.CreateAsync(model);

        }
        static async Task<int> CreateNewItemWithLinkedDepartmentIdAsync()
        {
            var model = InitItemModel();
            model.DepartmentId = 3; // This DepartmentId must exist in the parent else you will get foreign key exception
            return await _storeEntityFramework.ItemService.CreateAsync(model);
        }
        static async Task<int> CreateNewItemWithCreateNewDepartmentAsync()
        {
            var model = InitItemModel();
            // The department is attached as a new object rather than by id, so it is created along
            // with the item.
            model.Department = InitDepartmentModel();
            return await _storeEntityFramework.ItemService.CreateAsync(model);
        }

        static string GetUniqueKey(int length = 10, bool bToUpper = true)
        {
            var allChars = string.Empty;
            // Each hash becomes 1 to 8 lowercase hex characters; for length 10, "1a2b3c4d" plus a
            // second hash gives up to 16 characters, cut to 10.
            while (allChars.Length < length)
                allChars += Guid.NewGuid().ToString().GetHashCode().ToString("x");

            // A zero or negative length skips the loop, leaves allChars empty and throws here.
            if (length <= 0 || length > allChars.Length) throw new ArgumentException($"Length must be between 1 and {allChars.Length}");
            var uniqueKey = allChars.Substring(0, length);
            return bToUpper ? uniqueKey.ToUpper() : uniqueKey;
        }
    }
}
