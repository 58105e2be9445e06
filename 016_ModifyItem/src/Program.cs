/*
 * Creates a sample item through the store's item service, reads it back by its new id, then
 * changes and saves it. MainAsync sets up the shared store object from the connection string
 * before any helper runs. The model builders fill in fixed test values plus a random ten-character
 * code from GetUniqueKey.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;
using System.Threading.Tasks;

namespace ModifyItem
{
    partial class Program
    {
        private static string connectionString = "Server=.\\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=YOUR_PASSWORD;";
        private static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            // Blocks on the async work so the process does not exit before the awaited service
            // calls finish.
            MainAsync(args).GetAwaiter().GetResult();
        }

        private static async Task MainAsync(string[] args)
        {
            // Must be assigned before the update methods run, since they all use this shared
            // field.
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            int x = await UpdateItemAsync();
            int xx = await UpdateItemWithDepartmentAsync();
        }

        /// <summary>
        /// GetUniqueKey gives a ten-character uppercase hex lookup code, so repeated runs create
        /// distinct rows.
        /// </summary>
        private static ItemModel InitItemModel()
        {
            ItemModel model = new ItemModel()
            {
                ItemLookupCode = GetUniqueKey(10),
                Description = "these is Description",
                SubDescription1 = "these is SubDescription1",
                SubDescription2 = "these is SubDescription2",
                SubDescription3 = "these is SubDescription3",
                ItemType = ItemType.LINE_ITEM_ON_FILE,
                DateCreated = System.DateTime.Now,
                Quantity = 1000,
                Price = 500
            };

            return model;
        }

        private static DepartmentModel InitDepartmentModel()
        {
            DepartmentModel model = new DepartmentModel()
            {
                Code = GetUniqueKey(10),
                Name = "These is the name"
            };

            return model;
        }

        private static async Task<int> UpdateItemAsync()
        {
            ItemModel model = InitItemModel();

            //insert item
            int newId = await _storeEntityFramework.ItemService.CreateAsync(model);

            //get item
            ItemModel update = await _storeEntityFramework.ItemService.GetAsync(newId);

            //update item
            update.Description = "these is Description - updated";
            // Adds one to the quantity that was read back, so a stored 1000 becomes 1001.
            update.Quantity += 1;

            return await _storeEntityFramework.ItemService.UpdateAsync(update);
        }

        /// <summary>
        /// Appends the lowercase hex form of each new Guid string's 32-bit hash until the buffer
        /// reaches the requested length, then cuts it down. With length 10, one chunk of up to 8
        /// characters is not enough, so a second is added and the first 10 characters are kept.
        /// </summary>
        private static string GetUniqueKey(int length = 10, bool bToUpper = true)
        {
            string sTemp = String.Empty;
            while (sTemp.Length < length)
                sTemp += Guid.NewGuid().ToString().GetHashCode().ToString("x");

            // With a length of zero or less the loop never runs, so this throws.
            if (length <= 0 || length > sTemp.Length)
                throw new ArgumentException("Length must be between 1 and " + sTemp.Length);

            string sResult = sTemp.Substring(0, length);

            return (bToUpper) ? sResult.ToUpper() : sResult;
        }
    }

}
