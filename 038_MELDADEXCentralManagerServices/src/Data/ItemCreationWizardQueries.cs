/*
 * Reads item-creation wizard data from SQL Server through Dapper: wizard items, item classes,
 * dimensions and their details, user fields, suppliers, sub-description values and matrix
 * attribute display orders. Each method opens its own SqlConnection from the injected factory's
 * connection string, runs one query and disposes the connection before returning, so calls share
 * no state beyond that factory. Most methods run the fixed SQL constants below and pass values as
 * Dapper parameters. The *_Customize methods and a few others run SQL text supplied by the caller.
 * Single-row methods return the first row, or the type's default (null for models, 0 for int) when
 * nothing matches.
 */
using Dapper;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Services.Data
{
    /// <summary>
    /// The interface methods are implemented explicitly, so callers reach them only through an
    /// IItemCreationWizardQueries reference.
    /// </summary>
    public sealed class ItemCreationWizardQueries : IItemCreationWizardQueries
    {
        #region SqlQuery
        private const string SqlSelectICW = @"SELECT * FROM MELDADEX_ICW_Item ORDER BY ID";
        private const string SqlSelectICWById = @"SELECT * FROM MELDADEX_ICW_Item WHERE ID = @ID";
        private const string SqlSelectSubDescription = @"SELECT DISTINCT SubDescription1 AS Text From Item WHERE (SubDescription1 <> N'') ORDER BY SubDescription1";
        /// <summary>
        /// Selects only rows whose ID is 0. The result feeds the DataSet built by
        /// GetIWC_ITEM_ID_ZEROAsync.
        /// </summary>
        private const string SqlSelectICW2 = @"SELECT * FROM MELDADEX_ICW_Item WHERE ID = 0 ";
        private const string SQL_GET_SUPPLIERS = "SELECT Code, SupplierName as Name  FROM Supplier ORDER BY SupplierName";
        /// <summary>
        /// Each of the three sub-description queries returns distinct non-empty values of one
        /// column as Name. It pairs each value with a constant ID equal to the column's number, so
        /// every row from one query shares the ID 1, 2 or 3, and that ID identifies the column, not
        /// the value.
        /// </summary>
        private const string SQL_GET_SubDescription1 = "SELECT DISTINCT SubDescription1 AS Name,1 as ID From Item WHERE (SubDescription1 <> N'') ORDER BY SubDescription1";
        private const string SQL_GET_SubDescription2 = "SELECT DISTINCT SubDescription2 AS Name,2 as ID From Item WHERE (SubDescription2 <> N'') ORDER BY SubDescription2";
        private const string SQL_GET_SubDescription3 = "SELECT DISTINCT SubDescription3 AS Name,3 as ID From Item WHERE (SubDescription3 <> N'') ORDER BY SubDescription3";
        private const string SqlSelectICWClassById = @"SELECT * FROM MELDADEX_ICW_ItemClass WHERE ID = @ID";
        /// <summary>
        /// Ordering ascending and taking TOP 1 yields the smallest ID in the table.
        /// </summary>
        private const string sqlItemClassModelTopID = "SELECT TOP 1 ID From MELDADEX_ICW_ItemClass ORDER BY ID";
        private const string sqlDimesnionIDbyTitle = "SELECT ID From MELDADEX_ICW_Dimension where Title = @Title";
        private const string sqlDimesnionDetailsIDandDetailbyTitle = "SELECT * From MELDADEX_ICW_DimDetail where DimID = @DimID and Detail = @Detail";
        private const string sqlMatrixAttributeDisplayOrder = "SELECT * From MatrixAttributeDisplayOrder WHERE Attribute = @Attribute And Code = @Code And Dimension = @Dimension And ItemClassID = @ItemClassID";
        private const string sqlStoreCountFromGC = "SELECT Distinct StoreID From GlobalCatalog where TableName ='MELDADEX_ICW_Item' and SyncGuid = @SyncGuid";

        private const string SqlGetUserFields = @"SELECT UF.Number, UF.Name as FieldName, UF.FType as FieldType, UF.Length as MaxLength, UF.Format, CASE WHEN FTYPE = 3 THEN DIM.ID ELSE Format1 END AS Format1, UF.Format2, ListValues as ListValue
FROM            MELDADEX_ICW_UserField AS UF LEFT OUTER JOIN
                         MELDADEX_ICW_Dimension AS DIM ON UF.Format1 = DIM.ID AND UF.FType = 3
WHERE        (UF.Number >= CAST(@num + '1' AS int)) AND (UF.Number <= CAST(@num + '5' AS int))";
        private const string SqlGetUserFieldsAttribute = "Select ID as ID, Detail as Name FROM MELDADEX_ICW_DimDetail where DimID = @DimId";
        private const string sqlDimesnionbyID = "SELECT ID,Title,Type,SyncGuid From MELDADEX_ICW_Dimension where ID = @DID";
        #endregion

        /// <summary>
        /// Supplies a fresh connection string for each call. No connection is kept between methods.
        /// </summary>
        private readonly IConnectionStringFactory _csf;
        public ItemCreationWizardQueries(IConnectionStringFactory csf)
        {
            _csf = csf;
        }

        /// <summary>
        /// Returns a one-element sequence wrapping a DataSet rather than typed models, so callers
        /// read the columns by name from its table.
        /// </summary>
        async Task<IEnumerable<DataSet>> IItemCreationWizardQueries.GetIWC_ITEM_ID_ZEROAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The rows are filled into one DataSet, the one item of the sequence.
                var dataset = new DataSet();
                // The connection is already open, so Fill leaves it open, and the using block
                // closes it. Fill runs synchronously inside this async method.
                new SqlDataAdapter(SqlSelectICW2, sql).Fill(dataset);
                return new[] { dataset };
            }
        }       

        /// <summary>
        /// Runs the caller's SQL text and maps the first row onto the model by column name. Returns
        /// null when the query yields no row.
        /// </summary>
        async Task<ItemCreationWizardModel> IItemCreationWizardQueries.GetLastLookupCodeNo(string strQuery)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<ItemCreationWizardModel>(strQuery );
            }
        }

        async Task<ItemCreationWizardModel> IItemCreationWizardQueries.GetItemCreationWizarByIdAsync(int iID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The ID is passed as a parameter. Returns null when no wizard item has that ID.
                return await sql.QueryFirstOrDefaultAsync<ItemCreationWizardModel>(SqlSelectICWById, new { ID = iID });
            }
        }

        async Task<IEnumerable<ItemCreationWizardModel>> IItemCreationWizardQueries.GetItemCreationWizardAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ItemCreationWizardModel>(SqlSelectICW);
            }
        }

        /// <summary>
        /// Runs arbitrary caller SQL. Dapper maps columns to properties by name and ignores columns
        /// with no matching property.
        /// </summary>
        async Task<IEnumerable<ItemCreationWizardModel>> IItemCreationWizardQueries.GetItemCreationWizard_CustomizeAsync(string Sqlquery)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ItemCreationWizardModel>(Sqlquery);
            }
        }

        /// <summary>
        /// Same pattern as the wizard-item variant, but maps the rows to item-class models.
        /// </summary>
        async Task<IEnumerable<ICW_ItemClassModel>> IItemCreationWizardQueries.GetItemClass_CustomizeAsync(string Sqlquery)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ICW_ItemClassModel>(Sqlquery);
            }
        }

        /// <summary>
        /// Returns every row of the caller's query as configuration models, or an empty sequence
        /// when there are none.
        /// </summary>
        async Task<IEnumerable<ICW_ConfigModel>> IItemCreationWizardQueries.GetICW_Config(string Sqlquery)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryAsync<ICW_ConfigModel>(Sqlquery);
            }
        }
        async Task<IEnumerable<IdAndName>> IItemCreationWizardQueries.GetCodeAndNameForSupplierssAsync()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Lists suppliers sorted by name.
                return await sql.QueryAsync<IdAndName>(SQL_GET_SUPPLIERS, commandType: CommandType.Text);
            }
        }
        /// <summary>
        /// The three single-row Customize methods below take only the first row of the caller's
        /// query and return null when there is none.
        /// </summary>
        async Task<ItemModel> IItemCreationWizardQueries.GetItems_CustomizeAsync(string Sqlquery)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<ItemModel>(Sqlquery);
            }
        }

        async Task<ItemClassModel> IItemCreationWizardQueries.GetItemsClass_CustomizeAsync(string Sqlquery)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<ItemClassModel>(Sqlquery);
            }
        }

        async Task<SupplierItemModel> IItemCreationWizardQueries.GetSupplierItem_CustomizeAsync(string Sqlquery)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<SupplierItemModel>(Sqlquery);
            }
        }

        async Task<IEnumerable<IdAndName>> IItemCreationWizardQueries.GetListForSubDescription(int index)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Only index 1, 2 or 3 selects a query. Any other index keeps this initial value
                // as the command text.
                string sqlText = "";
                if (index == 1)
                {
                    sqlText = SQL_GET_SubDescription1;
                }
                else if (index == 2)
                {
                    sqlText = SQL_GET_SubDescription2;
                }
                else if (index == 3)
                {
                    sqlText = SQL_GET_SubDescription3;
                }
                return await sql.QueryAsync<IdAndName>(sqlText, commandType: CommandType.Text);
            }
        }

        async Task<SupplierModel> IItemCreationWizardQueries.GetCurrencyIDFormSupplierID(int SuppID)
        {
            // Only CurrencyID is selected, so the other properties of the returned SupplierModel
            // keep their defaults. An unknown supplier ID returns null.
            string sqlQuery = "SELECT CurrencyID From Supplier WHERE (ID = @ID)";
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                return await sql.QueryFirstOrDefaultAsync<SupplierModel>(sqlQuery, new { ID = SuppID });
            }
        }

        async Task<int> IItemCreationWizardQueries.GetItemClassComponentIDByIdAsync(string strQuery)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();   
                // Takes the first column of the first row from the caller's query. Returns 0 when
                // there are no rows.
                return await sql.QueryFirstOrDefaultAsync<int>(strQuery);
            }
        }

        async Task<int> IItemCreationWizardQueries.GetTOPIDFromICW_ItemClassModel()
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns 0 when the item-class table is empty.
                return await sql.QueryFirstOrDefaultAsync<int>(sqlItemClassModelTopID );
            }
        }

        async Task<int> IItemCreationWizardQueries.GetDimensionByIdAsync(string sTitle)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Looks a dimension up by title and returns its ID, or 0 when no title matches.
                // With duplicate titles the query has no ORDER BY, so which ID comes first is not
                // fixed.
                return await sql.QueryFirstOrDefaultAsync<int>(sqlDimesnionIDbyTitle, new { Title = sTitle });
            }
        }



        async Task<IEnumerable<int>> IItemCreationWizardQueries.GetStoreCount(Guid SyncGuid)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns the distinct StoreID values of GlobalCatalog rows for wizard items
                // carrying this SyncGuid. The store count is the number of elements, and the
                // sequence is empty when none match.
                return await sql.QueryAsync<int>(sqlStoreCountFromGC, new { SyncGuid = SyncGuid});
            }
        }

        async Task<ICW_ItemClassModel> IItemCreationWizardQueries.GetICWItemClassByIdAsync(int iID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Returns null when no item class has the given ID.
                return await sql.QueryFirstOrDefaultAsync<ICW_ItemClassModel>(SqlSelectICWClassById, new { ID = iID });
            }
        }

        async Task<ICW_DimDetailModel> IItemCreationWizardQueries.GetDetailDimensionByIdandDetailAsync(int iDimID, string sDetail)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // A detail row must match both the dimension ID and the exact detail text. The
                // first matching row is returned, or null.
                return await sql.QueryFirstOrDefaultAsync<ICW_DimDetailModel>(sqlDimesnionDetailsIDandDetailbyTitle, new { DimID = iDimID, Detail = sDetail });
            }
        }

        async Task<MatrixAttributeDisplayOrderModel> IItemCreationWizardQueries.GetMatrixAttributeDispOrderAsync(string sAttribute, string sCode, int iDim,int iItemClassID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // All four values (attribute, code, dimension and item class) must match for a row
                // to be found. Returns null when none does.
                return await sql.QueryFirstOrDefaultAsync<MatrixAttributeDisplayOrderModel>(sqlMatrixAttributeDisplayOrder, new { Attribute = sAttribute, Code =sCode, Dimension = iDim, ItemClassID= iItemClassID });
            }
        }

        async Task<IEnumerable<borUserField>> IItemCreationWizardQueries.GetUserFieldsAsync(int ID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // The wizard-level ID is passed as @num, which the query turns into a range of
                // five user-field numbers.
                return await sql.QueryAsync<borUserField>(SqlGetUserFields, new { num = ID});
            }
        }

        async Task<IEnumerable<IdAndName>> IItemCreationWizardQueries.GetUserFieldAttributesbyIDAsync(int ID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Lists the detail rows of one dimension, with ID as ID and Detail as Name, for
                // use as attribute choices.
                return await sql.QueryAsync<IdAndName>(SqlGetUserFieldsAttribute, new {DimId = ID },commandType:CommandType.Text);
            }
        }

        async Task<ICW_DimensionModel> IItemCreationWizardQueries.GetDimentionByID(int ID)
        {
            using (var sql = new SqlConnection(_csf.GetConnectionString()))
            {
                await sql.OpenAsync();
                // Only ID, Title, Type and SyncGuid are selected, so any other model properties
                // stay at their defaults. Returns null for an unknown ID.
                return await sql.QueryFirstOrDefaultAsync<ICW_DimensionModel>(sqlDimesnionbyID,new { DID = ID});
            }
        }
    }
}
