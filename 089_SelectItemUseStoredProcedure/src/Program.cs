/*
 * Opens a store framework on a SQL Server database, rebuilds a stored procedure that selects items
 * whose lookup code matches a LIKE pattern, then runs it and reads the rows into ItemModel
 * objects. Both helper methods use the static framework field, so MainAsync must set it before
 * GetItemsAsync runs.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace SelectItemUseStoredProcedure
{
    class Program
    {
        private static string connectionString = @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=nonsense;";
        private static MELDADEXStoreEntityFramework _storeEntityFramework = null;
       
        static void Main(string[] args)
        {
            // Main is void, so it blocks here until the whole async flow finishes.
            MainAsync(args).GetAwaiter().GetResult();
        }

        private static async Task MainAsync(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            // The percent sign is a LIKE wildcard, so codes such as "Demo1" or "DemoShirt" match,
            // while "ADemo" does not.
            IList<ItemModel> items = await GetItemsAsync("Demo%");
        }

        private static async Task<IList<ItemModel>> GetItemsAsync(string itemLookupCode)
        {
            // This stored procedure is just here AS AN EXAMPLE. You could skip this step, and ensure your SP exists in the DB.
            await CreateStoredProcedureAsync();

            // Passing parameters as SqlParameters is the safest way to avoid SQL injection risks
            IList<ItemModel> items = await _storeEntityFramework.ItemService.ExecuteReaderAsync<ItemModel>("RMHSEF_GetItems", CommandType.StoredProcedure, new SqlParameter[]
                {
                    new SqlParameter()
                    {
                        // This binds to the procedure's @ItemLookupCode argument.
                        ParameterName = "ItemLookupCode",
                        Value = itemLookupCode,
                        DbType = DbType.String,
                        Direction = ParameterDirection.Input
                    }
                });
         
            return items;
        }

        private static async Task CreateStoredProcedureAsync()
        {
            string checkExistingSP = @"
                    if object_id(N'RMHSEF_GetItems', N'P') is not null
	                    drop proc RMHSEF_GetItems";

            string storedProcedure = @"
                    create proc RMHSEF_GetItems (@ItemLookupCode varchar(255))
                    as
                    set nocount on
                    select * from dbo.Item where ItemLookupCode like @ItemLookupCode";

            // The drop runs first because create proc fails when a procedure of that name already
            // exists; on a first run object_id returns null and nothing is dropped.
            await _storeEntityFramework.ItemService.ExecuteNonQueryAsync(checkExistingSP, CommandType.Text, null);
            // This is a separate call because T-SQL requires create proc to be the first statement
            // in its batch.
            await _storeEntityFramework.ItemService.ExecuteNonQueryAsync(storedProcedure, CommandType.Text, null);
        }
    }
}
