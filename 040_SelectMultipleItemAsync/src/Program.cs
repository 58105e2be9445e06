/*
 * Runs four asynchronous item searches against a SQL Server store, passing the same
 * lookup-code-or-description pattern each time and asking for more related data in each later
 * search. Main blocks on MainAsync, which creates the shared store object before any helper uses
 * it. Each helper forwards to the item service's GetMultiAsync and differs only in which
 * RelatedItem values it passes.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace SelectMultipleItemAsync
{
    class Program
    {
        private static string connectionString = @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=<password>;";

        /// <summary>
        /// Stays null until MainAsync assigns it, so calling a helper before that would throw a
        /// NullReferenceException.
        /// </summary>
        private static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            // Blocks until the async work finishes and rethrows any exception directly rather than
            // wrapped in an AggregateException.
            MainAsync(args)
                .GetAwaiter()
                .GetResult();


        }

        private static async Task MainAsync(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            // Each search is awaited before the next starts, so they run one at a time.
            var items1 = await GetMultiAsync("demo%");
              
            var items2 = await GetMultiIncludingDepartmentAsync("demo%");

            var items3 = await GetByMultiIncludingDepartment_CategoryAsync("demo%");

            var items4 = await GetByMultiIncludingDepartment_Category_KitsAsync("demo%");


        }

        private static async Task<IList<ItemModel>> GetMultiAsync(string itemLookupCodeOrDescription)
        {
            return await _storeEntityFramework.ItemService.GetMultiAsync(itemLookupCodeOrDescription);
        }

        private static async Task<IList<ItemModel>> GetMultiIncludingDepartmentAsync(string itemLookupCodeOrDescription)
        {
            // The trailing RelatedItem arguments select which related data to load with the items.
            return await _storeEntityFramework.ItemService.GetMultiAsync(itemLookupCodeOrDescription
                ,RelatedItem.Department);
        }

        private static async Task<IList<ItemModel>> GetByMultiIncludingDepartment_CategoryAsync(string itemLookupCodeOrDescription)
        {
            return await _storeEntityFramework.ItemService.GetMultiAsync(itemLookupCodeOrDescription
                , RelatedItem.Department
                , RelatedItem.Category);

        }
        private static async Task<IList<ItemModel>> GetByMultiIncludingDepartment_Category_KitsAsync(string itemLookupCodeOrDescription)
        {
            return await _storeEntityFramework.ItemService.GetMultiAsync(itemLookupCodeOrDescription
                , RelatedItem.Department
                , RelatedItem.Category
                , RelatedItem.Kit);
        }

    }
}
