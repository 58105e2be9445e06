/*
 * Opens a store context from a SQL Server connection string, then fetches items two ways: by
 * category with a complete select statement given to QueryBy, and by department with only a filter
 * clause given to FindBy. Both bind values through anonymous objects whose property names match
 * the @ parameters.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Collections.Generic;

namespace SelectItemCustomFilter
{
    class Program
    {
        private static string connectionString = "Server=.\\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=nonsense;";
        /// <summary>
        /// Null until Main assigns it, so both helpers must run after that.
        /// </summary>
        private static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            var itemsByCategory = GetItemsByCategoryId(1);
            var itemsByDepartment = GetItemsByDepartmentId(2);
        }

        /// <summary>
        /// FindBy receives only the condition text, not a whole statement.
        /// </summary>
        private static IList<ItemModel> GetItemsByDepartmentId(int departmentId) => _storeEntityFramework.ItemService.FindBy<ItemModel>("departmentId = @departmentId", new { departmentId = departmentId });

        private static IList<ItemModel> GetItemsByCategoryId(int categoryId)
        {
            // A complete statement, so the table name appears here, unlike the FindBy filter.
            string query = "select * from dbo.Item where categoryId = @categoryId";
            return _storeEntityFramework.ItemService.QueryBy<ItemModel>(query, new { categoryId = categoryId });
        }
    }
}
