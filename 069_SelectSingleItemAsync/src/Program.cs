/*
 * Loads the item with id 1 four times through the store's item service, each call passing a longer
 * list of RelatedItem values: none, then Department, then Department and Category, then those plus
 * Kits. Main blocks on MainAsync, which creates the shared store object before any helper reads
 * it.
 */
using System;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Threading.Tasks;

namespace SelectSingleItemAsync
{
    class Program
    {
        private static string connectionString =
           @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;" +
           "Persist Security Info=False;User ID=sa;Password=YOUR_PASSWORD;";
        /// <summary>
        /// Stays null until MainAsync assigns it, so calling a helper earlier would throw a
        /// NullReferenceException.
        /// </summary>
        private static MELDADEXStoreEntityFramework _storeEntityFramework = null;
        static void Main(string[] args)
        {
            // GetAwaiter().GetResult() waits for the async work and rethrows its exception
            // unwrapped, not inside an AggregateException.
            MainAsync(args).GetAwaiter().GetResult(); ;
        }

        static async Task MainAsync(string[] args)
        {
            // This must come before the GetBy calls below, which all use this field.
            _storeEntityFramework =
                new MELDADEXStoreEntityFramework(connectionString);

            // The four results are not used after they are assigned.
            ItemModel item1 = await GetByIdAsync(1);

            ItemModel item2 = await GetByIdIncludingDepartmentAsync(1);

            ItemModel item3 = await GetByIdIncludingDepartment_CategoryAsync(1);

            ItemModel item4 = await GetByIdIncludingDepartment_Category_KitsAsync(1);
        }

        private static async Task<ItemModel> GetByIdAsync(int itemId)
        {
            return await _storeEntityFramework.ItemService.GetAsync(itemId);
        }

        private static async Task<ItemModel> GetByIdIncludingDepartmentAsync(
                                                            int itemId)
        {
            ItemModel item = await _storeEntityFramework.ItemService.GetAsync(itemId, RelatedItem.Department);

            return item;
        }

        private static async Task<ItemModel> GetByIdIncludingDepartment_CategoryAsync(
                                                            int itemId)
        {
            ItemModel item = await _storeEntityFramework.ItemService.GetAsync(itemId, RelatedItem.Department, RelatedItem.Category);

            return item;
        }

        private static async Task<ItemModel> GetByIdIncludingDepartment_Category_KitsAsync(
                                                            int itemId)
        {
            // This call passes the same two values as the one above, plus Kits.
            ItemModel item = await _storeEntityFramework.ItemService.GetAsync(itemId, RelatedItem.Department, RelatedItem.Category, RelatedItem.Kits);

            return item;
        }

    }
}
