/*
 * Maps dbo.Item rows to and from ItemModel, opening one connection per call, with each synchronous
 * member blocking on its asynchronous twin. Create and Update first save the item's Department
 * through SaveDepartmentAsync, so the item row is written with that department's ID. Get and
 * GetMulti read item rows and then, on the same connection, load through IncludeAsync the
 * department, category and kits asked for. Both Delete overloads go through DeleteWhereAsync,
 * which keeps items that have a department unless forced.
 */
using Dapper;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Store.Core.EntityFramework.Services
{
    /// <summary>
    /// Reads and writes dbo.Item, with its department, category and kits.
    /// </summary>
    public class ItemService : BaseService
    {
        /// <summary>
        /// The order of these columns must match the order of the VALUES list in CreateAsync,
        /// because the two are paired by position.
        /// </summary>
        private const string ItemColumns = "ItemLookupCode, Description, SubDescription1, SubDescription2, SubDescription3, ItemType, DateCreated, Quantity, Price, DepartmentID, CategoryID";

        public ItemService(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Inserts the item (and its Department, when that has no Id yet); returns the new item's ID.
        /// </summary>
        public int Create(ItemModel item) => CreateAsync(item).GetAwaiter().GetResult();

        public async Task<int> CreateAsync(ItemModel item)
        {
            using (var connection = await OpenConnectionAsync().ConfigureAwait(false))
            {
                // This must run before the insert, because it sets item.DepartmentId to the ID of
                // a newly inserted department.
                await SaveDepartmentAsync(connection, item).ConfigureAwait(false);
                // SCOPE_IDENTITY in the same batch returns the identity just generated for this
                // insert, cast to int for ExecuteScalarAsync.
                return await connection.ExecuteScalarAsync<int>(
                    "insert into dbo.Item (" + ItemColumns + ") values (@ItemLookupCode, @Description, @SubDescription1, @SubDescription2, @SubDescription3, @ItemType, @DateCreated, @Quantity, @Price, @DepartmentId, @CategoryId); select cast(SCOPE_IDENTITY() as int)",
                    item).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Writes the item's columns (and its Department) back; returns the number of items changed.
        /// </summary>
        public int Update(ItemModel item) => UpdateAsync(item).GetAwaiter().GetResult();

        public async Task<int> UpdateAsync(ItemModel item)
        {
            using (var connection = await OpenConnectionAsync().ConfigureAwait(false))
            {
                // As in CreateAsync, the department is saved first so that the DepartmentID
                // written below is current.
                await SaveDepartmentAsync(connection, item).ConfigureAwait(false);
                // Matches on item.Id, so an item that has no row yet changes nothing and the
                // result is 0.
                return await connection.ExecuteAsync(
                    "update dbo.Item set ItemLookupCode = @ItemLookupCode, Description = @Description, SubDescription1 = @SubDescription1, SubDescription2 = @SubDescription2, SubDescription3 = @SubDescription3, ItemType = @ItemType, DateCreated = @DateCreated, Quantity = @Quantity, Price = @Price, DepartmentID = @DepartmentId, CategoryID = @CategoryId where ID = @Id",
                    item).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Deletes the item; one that is linked to a department is only deleted with force.
        /// Returns the number of items deleted (0 when none has that id or it was kept).
        /// </summary>
        public int Delete(int id, bool force) => DeleteAsync(id, force).GetAwaiter().GetResult();

        public Task<int> DeleteAsync(int id, bool force) => DeleteWhereAsync("ID = @id", new { id }, force);

        public int Delete(string itemLookupCode, bool force) => DeleteAsync(itemLookupCode, force).GetAwaiter().GetResult();

        public Task<int> DeleteAsync(string itemLookupCode, bool force) => DeleteWhereAsync("ItemLookupCode = @itemLookupCode", new { itemLookupCode }, force);

        private async Task<int> DeleteWhereAsync(string whereClause, object anonParams, bool force)
        {
            using (var connection = await OpenConnectionAsync().ConfigureAwait(false))
            {
                return await connection.ExecuteAsync(
                    "delete from dbo.Item where " + whereClause + (force ? "" : " and DepartmentID is null"),
                    anonParams).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The item with that id and the related records asked for; null when there is none.
        /// </summary>
        public ItemModel Get(int id, params RelatedItem[] include) => GetAsync(id, include).GetAwaiter().GetResult();

        public async Task<ItemModel> GetAsync(int id, params RelatedItem[] include)
        {
            using (var connection = await OpenConnectionAsync().ConfigureAwait(false))
            {
                // The related records are loaded only when the item exists; otherwise the method
                // returns null.
                var item = await connection.QueryFirstOrDefaultAsync<ItemModel>("select * from dbo.Item where ID = @id", new { id }).ConfigureAwait(false);
                if (item != null)
                {
                    await IncludeAsync(connection, item, include).ConfigureAwait(false);
                }
                return item;
            }
        }

        /// <summary>
        /// The items whose lookup code or description is like the pattern (% and _ as in SQL LIKE).
        /// </summary>
        public IList<ItemModel> GetMulti(string itemLookupCodeOrDescription, params RelatedItem[] include) =>
            GetMultiAsync(itemLookupCodeOrDescription, include).GetAwaiter().GetResult();

        public async Task<IList<ItemModel>> GetMultiAsync(string itemLookupCodeOrDescription, params RelatedItem[] include)
        {
            using (var connection = await OpenConnectionAsync().ConfigureAwait(false))
            {
                // The same pattern is tested against both the lookup code and the description, so
                // an item that matches either one is returned once.
                var items = (await connection.QueryAsync<ItemModel>(
                    "select * from dbo.Item where ItemLookupCode like @itemLookupCodeOrDescription or Description like @itemLookupCodeOrDescription",
                    new { itemLookupCodeOrDescription }).ConfigureAwait(false)).ToList();
                // Each item costs one more query per related record type asked for. An empty
                // result makes no further queries.
                foreach (var item in items)
                {
                    await IncludeAsync(connection, item, include).ConfigureAwait(false);
                }
                return items;
            }
        }

        /// <summary>
        /// Fills only the properties named in include and leaves the others as they are. The
        /// include array must not be null, because Distinct enumerates it.
        /// </summary>
        private static async Task IncludeAsync(SqlConnection connection, ItemModel item, RelatedItem[] include)
        {
            // Distinct makes a repeated RelatedItem load only once.
            foreach (var related in include.Distinct())
            {
                switch (related)
                {
                    case RelatedItem.Department:
                        // The @DepartmentId is bound from the item. When it is null, "ID = NULL"
                        // matches no row, so Department becomes null.
                        item.Department = await connection.QueryFirstOrDefaultAsync<DepartmentModel>("select * from dbo.Department where ID = @DepartmentId", item).ConfigureAwait(false);
                        break;
                    case RelatedItem.Category:
                        item.Category = await connection.QueryFirstOrDefaultAsync<CategoryModel>("select * from dbo.Category where ID = @CategoryId", item).ConfigureAwait(false);
                        break;
                    case RelatedItem.Kit:
                        // Kits are the dbo.Kit rows whose KitItemID is this item's ID. They are
                        // given as a list, which is empty when there are none.
                        item.Kits = (await connection.QueryAsync<KitModel>("select * from dbo.Kit where KitItemID = @Id", item).ConfigureAwait(false)).ToList();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the item's Department when it has no Id yet, else writes it back, and links the item to it.
        /// </summary>
        private static async Task SaveDepartmentAsync(SqlConnection connection, ItemModel item)
        {
            // With no Department set, the item's DepartmentId is left as it is and written
            // unchanged.
            if (item.Department == null)
            {
                return;
            }
            // An Id of 0 marks a department that has no row yet. It is inserted, and the new
            // identity is stored back on the model.
            if (item.Department.Id == 0)
            {
                item.Department.Id = await connection.ExecuteScalarAsync<int>(
                    "insert into dbo.Department (Code, Name) values (@Code, @Name); select cast(SCOPE_IDENTITY() as int)",
                    item.Department).ConfigureAwait(false);
            }
            else
            {
                await connection.ExecuteAsync("update dbo.Department set Code = @Code, Name = @Name where ID = @Id", item.Department).ConfigureAwait(false);
            }
            // Links the item to the department. Create and Update then write this value into the
            // item's DepartmentID column.
            item.DepartmentId = item.Department.Id;
        }
    }
}
