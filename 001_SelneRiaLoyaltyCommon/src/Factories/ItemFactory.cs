/*
 * Reads items with their aliases from the Item table. Items are cached by lookup code in
 * lookupCodes and by ID in InternalModels, so repeated lookups are answered from memory before any
 * query. Single reads add a WHERE clause through BuildQuery, and full loads use none. CleanUpData
 * empties the code cache together with the base data.
 */
using SelneRia.CustomExtension.Framework.Data;
using SelneRia.Loyalty.Common.PosModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELDADEX.Framework.Helpers;

namespace SelneRia.Loyalty.Common.Factories {
    public class ItemFactory : LoyaltyFactoryBase<ItemModel> {

        public ItemModel GetItemByItemLookupCode(string lookupCode) {
            if (string.IsNullOrWhiteSpace(lookupCode)) return null;

            // The lookup order is code cache, then InternalModels, then the database. A hit in
            // InternalModels is not added to lookupCodes.
            if (lookupCodes.ContainsKey(lookupCode)) return lookupCodes[lookupCode];

            var item = InternalModels.FirstOrDefault(o => o.ItemLookupCode == lookupCode);
            if (item != null) return item;

            var models = GetItems(BuildQuery(string.Format("[dbo].[Item].ItemLookupCode = '{0}'", lookupCode.Replace("'", "''"))));
            if (models.Count == 0) return null;

            FillUpItems(models);

            return models.FirstOrDefault();
        }

        public string GetItemLookupCodeById(string id)
        {
            // Quotes are doubled. A missing row yields the empty string, and so does a DBNull
            // value.
            return DataHelpers.ExecuteScalar(ConnectionString, "SELECT [ItemLookupCode] FROM [Item] WHERE [ID] = '" + (id ?? string.Empty).Replace("'", "''") + "'")?.ToString() ?? string.Empty;
        }

        protected override string GetTableName() {
            return "Item";
        }

        protected override ItemModel OnGetItemByKey(object key) {
            var item = InternalModels.FirstOrDefault(o => o.ID.Equals(key));
            if (item != null) return item;

            // The key is inserted unquoted through its string form, so it has to be numeric.
            var models = GetItems(BuildQuery(string.Format("[dbo].[Item].ID = {0}", key)));
            if (models.Count == 0) return null;

            FillUpItems(models);

            return models.FirstOrDefault();
        }

        protected override ObservableCollection<ItemModel> OnGetAll() {
            var models = GetItems(string.Format(BuildQuery(string.Empty)));
            foreach (var model in models) {
                // The cache is not cleared first, and a later row with the same code replaces the
                // earlier one.
                lookupCodes[model.ItemLookupCode] = model;
            }

            return models;
        }

        public override void CleanUpData() {
            base.CleanUpData();
            lookupCodes.Clear();
        }

        private string BuildQuery(string whereClause) {
            // FOR XML PATH('') joins an item's aliases into one string, each followed by the
            // separator. Because the C# string is verbatim, the separator reaches SQL as literal
            // backslash characters, and FOR XML escapes characters such as & as &amp;.
            var sql = @"SELECT [dbo].[Item].Description,
                                    [dbo].[Item].ID,
                                    [dbo].[Item].ItemLookupCode,
                                    [dbo].[Item].DepartmentID,
                                    [dbo].[Item].CategoryID,
                                    [dbo].[Item].ItemType,
                                    (SELECT [Alias] + '\r\n ' FROM [dbo].[Alias] WHERE [dbo].[Alias].ItemID = [dbo].[Item].ID
                                     FOR XML PATH('')) as Alias
                            FROM [dbo].[Item] WITH(NOLOCK)";

            if (string.IsNullOrWhiteSpace(whereClause))
                return sql;

            return string.Format("{0} WHERE {1}", sql, whereClause);
        }

        /// <summary>
        /// Keeps the items read one by one, for the next look-up by code or ID.
        /// </summary>
        private void FillUpItems(IEnumerable<ItemModel> models) {
            foreach (var model in models) {
                lookupCodes[model.ItemLookupCode] = model;
                // The code entry is always replaced, but a model is added to InternalModels only
                // when no model with its ID is there.
                if (!InternalModels.Any(o => o.ID == model.ID)) InternalModels.Add(model);
            }
        }

        /// <summary>
        /// Keys compare ordinally and case-sensitively. The cache is filled by FillUpItems and
        /// OnGetAll and emptied by CleanUpData.
        /// </summary>
        Dictionary<string, ItemModel> lookupCodes = new Dictionary<string, ItemModel>();
    }
}
