/*
 * Reads lookup lists and single values for the central manager from SQL Server through Dapper,
 * mostly as IdAndName or IdCodeName pairs for pickers and grids. Most methods open their own
 * SqlConnection from the connection string factory, run one fixed query and dispose the connection
 * once the awaited, buffered result is in memory. One GetSyncGuidAsync overload instead runs on
 * the caller's connection and transaction. Where a table name has to go into the SQL text, it is
 * first stripped to letters, digits and underscores. The class keeps no state beyond the factory,
 * so its methods can be called in any order.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
  public sealed class MiscellaneousQueries : IMiscellaneousQueries
  {
    #region Constants
    //Department
    private const string SQL_GET_DEPARTMENTS = "SELECT ID, Name FROM Department ORDER BY Name";
    //Category Of Department
    private const string SQL_GET_CATEGORIES = "SELECT ID, Name FROM Category WHERE DepartmentID = @DepartmentID ORDER BY Name";
    //Category
    private const string SQL_GET_CATEGORIES_ALL = "SELECT ID, Name FROM Category ORDER BY Name";
    //Get List of Tax master
    private const string SQL_GET_TAXES =
        "SELECT ID, Description as Name FROM Tax ORDER BY Description";
    //Custom captions
    private const string SQL_CUSTOM_CAPTIONS = "SELECT * FROM CustomCaption";
    //Get item tax values
    private const string SQL_GET_ITEMTAXES =
      "SELECT 0 as ID,'<NONE>' as Name UNION SELECT ID, Code as Name FROM ItemTax ";
    //Get list of Suppliers
    private const string SQL_GET_SUPPLIERS =
       "SELECT ID, SupplierName as Name  FROM Supplier ORDER BY SupplierName";
    //Get List of Tender For Item Retail
    private const string SQL_GET_TENDERS = @"SELECT A.ID,A.description as Name from Tender A left outer join Currency C on C.ID=A.CurrencyID  WHERE (A.AdditionalDetailType = 8) 
                     ORDER BY A.Description";
    //Get Tenders not selected by global item
    private const string sql_GetTendersNotSelecetdeByGlobalItem = @"SELECT 
  [Tender].ID, 
  [Tender].Description As Name
FROM
  [Tender]
WHERE
  (
    [Tender].AdditionalDetailType = 8
  )
  AND[Tender].ID NOT IN(
    SELECT
      [Tender].ID
    FROM
      [Tender]
      INNER JOIN [Item] ON[Tender].ID = [Item].TenderID
      AND[Item].ID <> @ItemID
      AND[Item].IsGlobalvoucher != @IsGlobal
  )
ORDER BY [Tender].Description
";
    //Get List of Stores
    private const string SQL_GET_STORES = "SELECT ID, Name  FROM Store ORDER by ID";
    //Get Uom information
    private const string SQL_GET_POA_UOM = "(SELECT ID, CODE, Name from POA_UOM where inactive= 0)";
    #endregion

    /// <summary>
    /// The only source of connection strings; it is asked again on every call rather than cached
    /// here.
    /// </summary>
    readonly IConnectionStringFactory _csf;

    public MiscellaneousQueries(IConnectionStringFactory csf)
    {
      _csf = csf;
    }
    // Get List of Department for Item Entry
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameForDepartmentsAsync()
    {
      // Each call gets its own connection, closed by the using block; Dapper's default buffered
      // QueryAsync has already read every row, so the returned sequence stays usable after the
      // connection is gone.
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        return await sql.QueryAsync<IdAndName>(SQL_GET_DEPARTMENTS, commandType: CommandType.Text);
      }
    }
    // Get List of Categories For particular department
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameForCategoriesofDepartmentAsync(int departmentID)
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // A department with no categories yields an empty sequence, not null.
        return await sql.QueryAsync<IdAndName>(SQL_GET_CATEGORIES, new { DepartmentID = departmentID }, commandType: CommandType.Text);
      }
    }
    // Get List of all Category
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameForALLCategories()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        return await sql.QueryAsync<IdAndName>(SQL_GET_CATEGORIES_ALL);
      }
    }
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameForTaxesAsync()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // Tax Description is aliased to Name so each row maps onto IdAndName.
        return await sql.QueryAsync<IdAndName>(SQL_GET_TAXES, commandType: CommandType.Text);
      }
    }

    async Task<IEnumerable<CustomCaptionModel>> IMiscellaneousQueries.GetCustomCaptionsAsync()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // SELECT * maps columns onto CustomCaptionModel by name; Dapper ignores columns that have
        // no matching property.
        return await sql.QueryAsync<CustomCaptionModel>(SQL_CUSTOM_CAPTIONS, commandType: CommandType.Text);
      }
    }

    Task<System.Guid> IMiscellaneousQueries.GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id)
    {
      // ID 0 short-circuits to Guid.Empty without querying the database.
      if (id == 0)
      {
        return Task.FromResult(System.Guid.Empty);
      }

      // Only letters, digits and underscores survive, e.g. "dbo.Item" becomes "dboItem", because a
      // table name cannot be passed as a parameter and has to be placed in the SQL text.
      tableName = Regex.Replace(tableName, "[^A-Za-z_0-9]", "");
      // Runs on the caller's already open connection inside its transaction, so rows written
      // earlier in that transaction are visible; when no row matches, the default Guid.Empty comes
      // back.
      return context.Connection.QueryFirstOrDefaultAsync<System.Guid>("SELECT SyncGUID from {0} WHERE ID = @ID".Args(tableName), new { ID = id }, context.Transaction);
    }

    /// <summary>
    /// Same lookup as the transactional overload, but on a fresh connection and outside any
    /// transaction.
    /// </summary>
    async Task<System.Guid> IMiscellaneousQueries.GetSyncGuidAsync(string tableName, int id)
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        // The connection object already exists but is not opened yet when ID 0 returns early.
        if (id == 0)
        {
          return await Task.FromResult(System.Guid.Empty);
        }

        tableName = Regex.Replace(tableName, "[^A-Za-z_0-9]", "");
        await sql.OpenAsync();
        return await sql.QueryFirstOrDefaultAsync<System.Guid>("SELECT SyncGUID from {0} WHERE ID = @ID".Args(tableName), new { ID = id });
      }
    }
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameForItemTaxesAsync()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // The UNION adds a row with ID 0 and Name <NONE> and also drops duplicate pairs; with no
        // ORDER BY, the position of that row is not fixed.
        return await sql.QueryAsync<IdAndName>(SQL_GET_ITEMTAXES, commandType: CommandType.Text);
      }
    }
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameForSupplierssAsync()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        return await sql.QueryAsync<IdAndName>(SQL_GET_SUPPLIERS, commandType: CommandType.Text);
      }
    }
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameForStoresAsync()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // Inactive stores are included, unlike GetIdAndNameWithConcatnatedForActiveStoresAsync.
        return await sql.QueryAsync<IdAndName>(SQL_GET_STORES, commandType: CommandType.Text);
      }
    }
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameForTendersAsync()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // Only tenders whose AdditionalDetailType is 8 are listed, ordered by description.
        return await sql.QueryAsync<IdAndName>(SQL_GET_TENDERS, commandType: CommandType.Text);
      }
    }

    /// <summary>
    /// Returns type-8 tenders except those already tied through Item.TenderID to some other item
    /// whose IsGlobalvoucher differs from IsGlobal; a tender used only by ItemID itself stays in
    /// the list.
    /// </summary>
    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetTendersByGlobalItem(int ItemID, bool IsGlobal)
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // The anonymous object supplies @ItemID and @IsGlobal by property name.
        return await sql.QueryAsync<IdAndName>(sql_GetTendersNotSelecetdeByGlobalItem,new { ItemID, IsGlobal });
      }
    }
    async Task<IEnumerable<IdCodeName>> IMiscellaneousQueries.GetIDCodeNameForPurchaseUOMAsync()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        var uomIdCodeNames = await sql.QueryAsync<IdCodeName>(SQL_GET_POA_UOM);
        // The sequence is reused when it already is a list and copied into one otherwise, so
        // callers always receive a materialized collection.
        return uomIdCodeNames as IList<IdCodeName> ?? uomIdCodeNames.ToList();
      }
    }

    /// <summary>
    /// Picks one of four fixed queries by exact, case-sensitive code; any other code, including
    /// null, returns null rather than an empty sequence.
    /// </summary>
    async Task<IEnumerable<IdCodeName>> IMiscellaneousQueries.GetIDCodeNameTask(string code)
    {
      string qry = string.Empty;
      switch (code)
      {
        case "DEPARTMENT":
          qry = "SELECT ID,CODE,NAME FROM DEPARTMENT";
          break;
        case "CATEGORY":
          qry = "SELECT ID,CODE,NAME FROM CATEGORY";
          break;
        case "SUPPLIER":
          // One row per item whose SupplierID also appears in SupplierList for that item: the
          // supplier ID, the reorder number as Code and the supplier name. A supplier therefore
          // repeats once for each such item.
          qry = @"SELECT ITEM.SupplierID AS ID, REORDERNUMBER AS CODE,SUPPLIERNAME AS [NAME] FROM  ITEM 
                    INNER JOIN SUPPLIER S ON ITEM.SupplierID = S.ID
                    INNER JOIN SupplierList SL ON SL.ItemID = ITEM.ID AND SL.SUPPLIERID = ITEM.SupplierID";
          break;
        case "EXTDESC":
          // No Code column is selected, so Code keeps its default. SUBSTRING with start 0 and
          // length 1000 returns at most 999 characters in SQL Server.
          qry = @"SELECT ITEM.ID,SubString(ITEM.ExtendedDescription,0,1000) AS [NAME] FROM ITEM ";
          break;
      }
      if (string.IsNullOrEmpty(qry)) return null;
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        return await sql.QueryAsync<IdCodeName>(qry);
      }
    }
    /// <summary>
    /// True when GLOBALCATALOG has a row for this table name, store and SyncGuid. The first StoreID
    /// found is compared with zero, and no row reads as 0, so a missing entry gives false.
    /// </summary>
    async Task<bool> IMiscellaneousQueries.CheckStoreAvailabilityOfEntityByEntitySyncGuid(int storeId, System.Guid entitySyncGuid, string entityName)
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        return await sql.ExecuteScalarAsync<int>(@"SELECT STOREID FROM GLOBALCATALOG 
                    WHERE TABLENAME=@TableName AND StoreID=@StoreID AND SyncGuid=@SyncGuid",
                      new { TableName = entityName, StoreID = storeId, SyncGuid = entitySyncGuid }) > 0;
      }
    }
    async Task<bool> IMiscellaneousQueries.CheckStoreAvailabilityOfEntityByEntityId(int storeId, int entityId, string entityName)
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // Only the table name placed in the SQL is cleaned; the TableName parameter still receives
        // the raw entityName. A null entityName becomes an empty name.
        var tableName = Regex.Replace(entityName ?? string.Empty, "[^A-Za-z_0-9]", "");
        // The subquery reads the entity's SyncGuid by ID. If that ID does not exist it yields
        // NULL, no catalog row can match and the result is false.
        return await sql.ExecuteScalarAsync<int>(@"SELECT STOREID FROM GLOBALCATALOG 
                    WHERE TABLENAME=@TableName AND [StoreID]=@StoreID
                    AND SyncGuid=(Select SyncGuid From [{0}] where ID=@ID)"
          .Args(tableName), new { TableName = entityName, StoreID = storeId, ID = entityId }) > 0;
      }
    }

    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetIdAndNameWithConcatnatedForActiveStoresAsync()
    {
      // Builds display names from the ID, a tab, a space and the name, e.g. store 5 "Main" becomes
      // "5\t Main"; only stores with Inactive = 0 are listed, ordered by ID.
      var qry = "SELECT [ID], Cast([ID] as NVARCHAR(10)) +char(9)+ ' '+ [Name] as [Name] FROM [Store] Where [Inactive] = 0 ORDER by [ID]";
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        return await sql.QueryAsync<IdAndName>(qry);
      }
    }

    /// <summary>
    /// Returns the distinct non-empty values of each SubDescription column across Item and
    /// ItemClass, keyed 1, 2 and 3 by column number.
    /// </summary>
    async Task<Dictionary<short, IEnumerable<string>>> IMiscellaneousQueries.GetItemSubDescriptions()
    {
      var subDesc1List = new List<string>();
      var subDesc2List = new List<string>();
      var subDesc3List = new List<string>();
      // DISTINCT works within each table only, so UNION ALL can still repeat a triple that is in
      // both; the loop below collapses those repeats.
      const string sql_query = @"SELECT SubDescription1 AS [Item1], SubDescription2 as [Item2],
                    SubDescription3 as [Item3] FROM(
                    SELECT DISTINCT SubDescription1, SubDescription2, SubDescription3  FROM Item WITH(NOLOCK)
                    UNION ALL
                    SELECT DISTINCT SubDescription1, SubDescription2, SubDescription3  FROM ItemClass WITH(NOLOCK)
                    )A ORDER BY SubDescription1, SubDescription2,
                    SubDescription3";
      using (SqlConnection sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // The column aliases Item1 to Item3 line up with the tuple's three string members.
        var results = await sql.QueryAsync<Tuple<string, string, string>>(sql_query);
        foreach (var res in results)
        {
          // Each column is deduplicated on its own, in first-seen order, and null or empty values
          // are skipped. List 1 comes out sorted because of the ORDER BY; lists 2 and 3 follow the
          // order in which their values first appear. For example, rows (A,X) and (B,W) give list
          // 1 [A,B] and list 2 [X,W].
          if (!string.IsNullOrEmpty(res.Item1) && !subDesc1List.Contains(res.Item1))
          {
            subDesc1List.Add(res.Item1);
          }
          if (!string.IsNullOrEmpty(res.Item2) && !subDesc2List.Contains(res.Item2))
          {
            subDesc2List.Add(res.Item2);
          }
          if (!string.IsNullOrEmpty(res.Item3) && !subDesc3List.Contains(res.Item3))
          {
            subDesc3List.Add(res.Item3);
          }
        }

        // All three keys are always present, even when a list is empty.
        return new Dictionary<short, IEnumerable<string>>
        {
          { 1, subDesc1List },
          { 2, subDesc2List },
          { 3, subDesc3List }
        };
      }
    }


    async Task<IEnumerable<IdAndName>> IMiscellaneousQueries.GetLanguageList()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        // Languages are returned in ID order.
        return await sql.QueryAsync<IdAndName>("SELECT ID AS Id, Name FROM MELDADEX_Language ORDER BY ID");
      }
    }

    async Task<System.Data.DataTable> IMiscellaneousQueries.GetPromptsAndCaptionsAsync()
    {
      using (var sql = new SqlConnection(_csf.GetConnectionString()))
      {
        await sql.OpenAsync();
        var table = new System.Data.DataTable();
        // The reader is fully loaded into the DataTable before the using block closes the
        // connection. DISTINCT covers the three columns together, so each Title, Country and State
        // combination appears once.
        table.Load(await sql.ExecuteReaderAsync("SELECT DISTINCT Title, Country, State FROM Customer"));
        return table;
      }
    }
  }
}
