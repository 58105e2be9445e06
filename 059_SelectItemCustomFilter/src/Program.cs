/*
 * Builds a store context from a fixed connection string, then runs two item lookups in sequence:
 * one by a full SQL query on category id, and one by a filter condition on department id. Each
 * passes its id in an anonymous object whose property name matches the @ placeholder in the text.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelectItemCustomFilter
{
    class Program
    {
        static string connectionString = "Server=.\\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=YOUR_PASSWORD;";
        /// <summary>
        /// Null until MainAsync assigns it, and both lookup methods read it, so they must run after
        /// that assignment.
        /// </summary>
        static MELDADEXStoreEntityFramework _storeEntityFramework = null;
        static void Main(string[] args)
        {
            // Blocks on the async entry point so the process waits for both queries to finish.
            MainAsync(args).GetAwaiter().GetResult();
        }
        static async Task MainAsync(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);
            var items01 = await GetItemsByCategoryIdAsync(1);
            var items02 = await GetItemsByDepartmentIdAsync(2);
        }
        static async Task<IList<ItemModel>> GetItemsByDepartmentIdAsync(int departmentId)
        {
            var parameters = new
            {
                departmentId
            };
            // Passes only a condition rather than a whole statement, unlike the category lookup.
            return await _storeEntityFramework.ItemService.FindByAsync<ItemModel>("departmentId = @departmentId", parameters);
        }
        static async Task<IList<ItemModel>> GetItemsByCategoryIdAsync(int categoryId)
        {
            // A complete SELECT statement, and its @categoryId binds to the parameters property of
            // the same name.
            var sql = @"select * from dbo.Item where categoryId = @categoryId";
            var parameters = new
            {
                categoryId
            };
            return await _storeEntityFramework.ItemService.QueryByAsync<ItemModel>(sql, parameters);
        }
    }
}
