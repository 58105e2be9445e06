/*
 * Builds a store entity-framework wrapper from a fixed SQL Server connection string, then fetches
 * items whose lookup code matches a LIKE pattern. Main must set the static wrapper before GetItems
 * runs. GetItems first recreates the RMHSEF_GetItems stored procedure through
 * CreateStoredProcedure, then runs it with one input parameter and returns the rows mapped to
 * ItemModel.
 */
using MELDADEX.Store.Core.EntityFramework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SelectItemUseStoredProcedure
{
    class Program
    {
        static string connectionString = @"Server=.\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=nonsense;";
        static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);
            // before you run this method, make sure to get the sample database and table
            // run create sql script in: \GenericCodeCollection
            var items = GetItems("Demo%");
        }

        private static IList<MELDADEX.Store.Core.EntityFramework.Models.ItemModel> GetItems(string itemLookupCode)
        {
            // The procedure is rebuilt on every call, so the database always holds the text
            // defined below.
            CreateStoredProcedure();

            // The value is a LIKE pattern: "Demo%" matches every lookup code starting with "Demo".
            SqlParameter[] parameters = new SqlParameter[] {
            new SqlParameter(){ ParameterName = "ItemLookupCode", Value=itemLookupCode, DbType = System.Data.DbType.String , Direction=ParameterDirection.Input }
            };
            var items = _storeEntityFramework.ItemService.ExecuteReader<MELDADEX.Store.Core.EntityFramework.Models.ItemModel>("RMHSEF_GetItems", CommandType.StoredProcedure, parameters);
            return items;
        }

        static void CreateStoredProcedure()
        {

            // The drop runs only when a procedure (type N'P') with this name exists, so a first
            // run on a fresh database doesn't fail.
            string sql1 = @"
                    if object_id(N'RMHSEF_GetItems', N'P') is not null
	                    drop proc RMHSEF_GetItems";

            string sql2 = @"
                    create proc RMHSEF_GetItems (@ItemLookupCode varchar(255))
                    as
                    set nocount on
                    select * from dbo.Item where ItemLookupCode like @ItemLookupCode";

      
            // The drop has to run before the create, because create proc fails if the name is
            // already taken.
            _storeEntityFramework.ItemService.ExecuteNonQuery(sql1, CommandType.Text, null);
            _storeEntityFramework.ItemService.ExecuteNonQuery(sql2, CommandType.Text, null);
        }
    }
}
