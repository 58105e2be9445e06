/*
 * Loads item rows from the database into a cache and answers item lookups for the point of sale,
 * mostly by filtering that cached set in memory with LINQ. A full load runs SQL_SELECT_ITEMS, a
 * union of Item rows (with category and department) and ItemClass rows. An update runs the same
 * query with a WHERE clause that picks only Item rows whose DBTimeStamp is above LatestTimeStamp.
 * The OnExecuteQuery override raises LatestTimeStamp after each query. A few lookups ask the
 * database for IDs or lookup codes first and then resolve them through the cache. Most results are
 * lazy sequences, and wherever MaxReturnRows is positive they also drop inactive or unsellable
 * items and are capped.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Utilities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Single shared factory: the constructor is private, so the only instance comes from the
    /// Instance property.
    /// </summary>
    internal class BaseItemFactory : CacheableFactoryBase<IBaseItem, BaseItemModel>, IBaseItemFactory

    {

        #region Private fields

        /// <summary>
        /// Created on the first read of Instance; nothing else assigns it.
        /// </summary>
        private static IBaseItemFactory instance;

        #endregion Private fields



        #region Private constants

        /// <summary>
        /// Runs through sp_executesql, so quotes inside the N'...' batch are doubled.
        /// [INACTIVEMARKUP] is replaced by an empty string for a full load or by a WHERE clause for
        /// an update. Because it sits before UNION, that WHERE limits only the Item half, so
        /// ItemClass rows come back on every update. ItemClass rows get ClassType mapped into the
        /// ItemType column and nulls or zeros for the columns they lack. SubID is prefixed 'Item'
        /// or 'ItemClass' by source, and ORDER BY sorts the whole union.
        /// </summary>
        private const string SQL_SELECT_ITEMS = @"exec sp_executesql N'SET NOCOUNT ON  SELECT [Item].ID, ''Item'' + STR([Item].ID) as SubID, ItemLookUpCode, ItemType, Description, AvailableQuantity = Quantity - QuantityCommitted, Quantity,     Price, PictureName,[Item].DBTimeStamp
                         ,[Category].Name as CategoryName,
                        [Category].Code as CategoryCode,
                        [Department].Name as DepartmentName,
                        [Department].Code as DepartmentCode,
                        [Item].Inactive,
                        [Item].ItemCannotBeSold,
                        [Item].TenderID,
                        [Item].IsGlobalvoucher,
                        [Item].[PictureName]
                    FROM [Item] WITH(NOLOCK)
                    LEFT JOIN [Category] WITH(NOLOCK) ON [Category].ID=[Item].CategoryID
                    LEFT JOIN [Department] WITH(NOLOCK) ON [Department].ID=[Item].DepartmentID
    [INACTIVEMARKUP]-- to replace inactive query
UNION 
SELECT ID,  ''ItemClass'' + STR(ID) as SubID, ItemLookUpCode,   CASE ClassType WHEN 0 THEN 2 WHEN 1 THEN 8 WHEN 2 THEN 4 END,   Description, 0, 0, null, null, DBTimeStamp,
null, null, null, null, 0, null, 0, 0, '''' FROM ItemClass WITH(NOLOCK) ORDER BY ItemLookupCode'";

        private const string SQL_SELECT_ITEMSILC_SUBSTITUTE_BY_ITEMID = @"SELECT 'Item' + STR([Item].ID)
                FROM Item, Substitute WITH (NOLOCK)
                WHERE Substitute.ItemID = @ItemID AND Item.ID = Substitute.SubstituteItemID";

        private const string SQL_SELECT_SINGLE_ITEM_BY_ID = @"SET NOCOUNT ON
        SELECT Item.ID As ItemID INTO #Temp1
            From Item WITH (NOLOCK)
            WHERE Item.ItemLookupCode = @Key
            IF @@ROWCOUNT = 0
        BEGIN
            SELECT Alias.ItemID As ItemID
            From Alias WITH (NOLOCK)
            WHERE Alias.Alias = @Key
            End
        ELSE
            BEGIN
        SELECT * FROM #Temp1
        End";

        private const string SQL_SELECT_BASE_ITEM_BY_ID = @"exec sp_executesql N'SET NOCOUNT ON  SELECT [Item].ID, ''Item'' + STR([Item].ID) as SubID, ItemLookUpCode, ItemType, Description, AvailableQuantity = Quantity - QuantityCommitted, Quantity,     Price, PictureName,[Item].DBTimeStamp
                         ,[Category].Name as CategoryName,
                        [Category].Code as CategoryCode,
                        [Department].Name as DepartmentName,
                        [Department].Code as DepartmentCode,
                        [Item].Inactive,
                        [Item].ItemCannotBeSold
                    FROM [Item] WITH(NOLOCK)
                    LEFT JOIN [Category] WITH(NOLOCK) ON [Category].ID=[Item].CategoryID
                    LEFT JOIN [Department] WITH(NOLOCK) ON [Department].ID=[Item].DepartmentID
WHERE [Item].ID = @ID
'";

        private const string SQL_SELECT_ITEMSILC_BY_ITEMCLASS = @"SELECT 'Item' + STR([Item].ID)
                FROM Item, ItemClass, ItemClassComponent WITH (NOLOCK)
                WHERE ItemClass.ItemLookupCode = @ItemLookupCode AND ItemClassComponent.ItemClassID = ItemClass.ID AND ItemClassComponent.ItemID = Item.ID";

        #endregion Private constants



        #region Constructors

        /// <summary>
        /// Private, so Instance is the only way to get the factory.
        /// </summary>
        private BaseItemFactory()
        {
            // Sets the base-class flag to false. The timestamp watermark for incremental loads is
            // kept by this class in OnExecuteQuery and GetInactiveQueryAndGetLatestUpdate.
            this.SynchronizeUsingDBTimeStamp = false;
        }

        #endregion Constructors



        #region Implementation of IItemFactory

        /// <summary>
        /// Creates the factory on first access and returns that same object on every later call.
        /// </summary>
        public static IBaseItemFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BaseItemFactory();
                }

                return instance;
            }
        }

        protected override string TableName => "Item";

        public IEnumerable<IBaseItem> ItemClass_GetItemCollectionByItemClassILC(string itemClassItemLookupCode)
        {
            return this.GetMultipleItemsCollectionByItemClassILC(itemClassItemLookupCode);
        }

        public IEnumerable<IBaseItem> GetCollectionByTenderID(int tenderID)
        {
            return this.GetMultipleBaseItemByTenderID(tenderID);
        }

        /// <summary>
        /// Vouchers are picked out by ItemType from the cached set; the database is not queried.
        /// </summary>
        public IEnumerable<IBaseItem> GetAllVoucherItems()
        {
            return AllCachedItemModels.Where(o => o.ItemType == ItemType.Voucher);
        }

        /// <summary>
        /// Can yield more than one entry, because the cache holds both Item and ItemClass rows and
        /// their IDs come from separate tables.
        /// </summary>
        public IEnumerable<IBaseItem> GetListByID(int id)
        {
            return this.AllCachedItemModels.Where(o => o.ID == id);
        }

        /// <summary>
        /// Checks the cache first and falls back to a database query by ID only when no cached
        /// entry has that ID. The result is the first match that is not a compound item, service or
        /// compound promotion. It is null when every match is one of those types.
        /// </summary>
        public IBaseItem GetByID(int id)
        {
            IEnumerable<IBaseItem> item = this.AllCachedItemModels.Where(i => i.ID == id);

            if (item == null || !item.Any())
            {
                item = this.GetBaseItemById(id);
            }

            return item.FirstOrDefault(x => x.ItemType != ItemType.CompoundItem && x.ItemType != ItemType.Service && x.ItemType != ItemType.CompoundPromotion);
        }

        /// <summary>
        /// Reads AllCachedModels directly, so it also sees entries with a blank lookup code and
        /// applies no item-type filter.
        /// </summary>
        public IBaseItem GetFullByID(int id)
        {
            return this.AllCachedModels.FirstOrDefault(o => o.ID == id);
        }

        /// <summary>
        /// Exact lookup-code match ignoring case; the first cached match is returned, or null.
        /// </summary>
        public IBaseItem GetByILC(string ilc)
        {
            return this.AllCachedItemModels.FirstOrDefault(o => o.ItemLookupCode.Equals(ilc, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerable<IBaseItem> GetCollectionByDepCat(string depCat)
        {
            return this.GetMultipleBaseItemByDepCat(depCat);
        }

        public IEnumerable<IBaseItem> GetCollectionByDepCode(string code)
        {
            return this.GetMultipleBaseItemByDepCode(code);
        }

        public IEnumerable<IBaseItem> GetCollectionByCatCode(string code)
        {
            return this.GetMultipleBaseItemByCatCode(code);
        }

        public IEnumerable<IBaseItem> GetCollectionByCriteria(string searchCriteria)
        {
            return this.GetMultipleBaseItemByCriteria(searchCriteria);
        }

        public IEnumerable<IBaseItem> GetCollectionByCriteriaAndDepCat(string searchCriteria, string depCat)
        {
            return this.GetMultipleBaseItemByCriteriaAndDepCat(searchCriteria, depCat);
        }

        public IEnumerable<IBaseItem> GetCollectionUsingFreeSearch(string searchCriteria)
        {
            return this.GetMultipleItemsByILCDescriptionAliasByFullySearch(searchCriteria);
        }

        /// <summary>
        /// Expects "item rest", where rest is "description,department,category". Input without a
        /// space yields an empty list, and words after the second are ignored. Example: "cola
        /// diet,bev,soft" runs the ranked search for "cola" and then keeps items whose description
        /// contains "diet", department contains "bev" and category contains "soft", all ignoring
        /// case. An empty piece such as in "cola ,bev" matches any non-blank value, since IndexOf
        /// of an empty string is 0.
        /// </summary>
        public IEnumerable<IBaseItem> GetCollectionByMultipleTerms(string terms)
        {
            if (!terms.Contains(" "))
            {
                return new List<IBaseItem>();
            }
            
            string item = string.Empty;
            string rest = string.Empty;
            string descriptionTerm = string.Empty;
            string depTerm = string.Empty;
            string catTerm = string.Empty;
            IEnumerable<IBaseItem> retVal = AllCachedItemModels;

            string[] words = terms.Split(' ');
            item = words[0];
            // The ranked tier order from GetItemListFromQuery does not survive; the final OrderBy
            // by description re-sorts everything.
            retVal = GetItemListFromQuery(retVal, item);
            rest = words[1];

            // A double or trailing space leaves words[1] empty, and then only the first-word
            // search applies.
            if (!string.IsNullOrWhiteSpace(rest))
            {
                string[] moreTerms = rest.Split(',');
                if (moreTerms.Length >= 1)
                {
                     descriptionTerm = moreTerms[0];
                    retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.Description) && o.Description.IndexOf(descriptionTerm, StringComparison.OrdinalIgnoreCase) >= 0);
                }

                if (moreTerms.Length >= 2)
                {
                    depTerm = moreTerms[1];
                    retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.DepartmentName) && o.DepartmentName.IndexOf(depTerm, StringComparison.OrdinalIgnoreCase) >= 0);
                }

                if (moreTerms.Length >= 3)
                {
                    catTerm = moreTerms[2];
                    retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.CategoryName) && o.CategoryName.IndexOf(catTerm, StringComparison.OrdinalIgnoreCase) >= 0);
                }
            }

            retVal = retVal.OrderBy(o => o.Description);
            return retVal;
        }

        /// <summary>
        /// The database resolves the key as a lookup code or, failing that, an alias. Only the
        /// first returned ID is used, and an ID of 0 (the default for no rows) means not found.
        /// After that it resolves like GetByID: cache first, database fallback, then the same
        /// item-type filter.
        /// </summary>
        public IBaseItem GetByUsingFreeSearch(string searchCriteria)
        {
            searchCriteria.Trim().ToLower();

            SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_SINGLE_ITEM_BY_ID);
            sqlCommand.Parameters.Add("@Key", System.Data.SqlDbType.NVarChar).Value = searchCriteria;
            List<int> itemIds = this.OnGetValueCollection<int>(sqlCommand);

            var itemId = itemIds.FirstOrDefault();
            if (itemId != 0)
            {
                IEnumerable<IBaseItem> item = this.AllCachedItemModels.Where(i => i.ID == itemId);

                if (item == null || !item.Any())
                {
                    item = this.GetBaseItemById(itemId);
                }

                return item.FirstOrDefault(x => x.ItemType != ItemType.CompoundItem && x.ItemType != ItemType.Service && x.ItemType != ItemType.CompoundPromotion);
            }
            return null;
        }

        /// <summary>
        /// The ID is spliced into the SQL text by string replacement. Being an int, it can only
        /// contribute digits and a minus sign.
        /// </summary>
        public IEnumerable<IBaseItem> GetBaseItemById(int id)
        {
            var SQL = "";
            SQL = SQL_SELECT_BASE_ITEM_BY_ID.Replace("@ID", id.ToString());
            return OnExecuteQuery(SQL);
        }

        public IEnumerable<IBaseItem> GetAllSubstituteByItemID(int itemID)
        {
            return this.GetMultipleBaseItemSubstituteByItemID(itemID);
        }

        /// <summary>
        /// Picks an index uniformly from 0 to Count - 1 and enumerates the cached sequence a second
        /// time to reach it. With an empty cache, Next(0, 0) gives 0 and ElementAt(0) throws.
        /// </summary>
        public IBaseItem GetRandomItem()
        {
            var random = new Random();
            return this.AllCachedItemModels.ElementAt(random.Next(0, this.AllCachedItemModels.Count()));
        }

        /// <summary>
        /// Returns null rather than an empty sequence when the cache has no items. Otherwise it
        /// keeps items with Inactive false and ItemCannotBeSold null or false, sorted by lookup
        /// code.
        /// </summary>
        public IEnumerable<IBaseItem> GetAllActiveItems()
        {
            if (this.AllCachedItemModels == null || !this.AllCachedItemModels.Any())
            {
                return null;
            }
            IEnumerable<IBaseItem> items = this.AllCachedItemModels.Where(x => x.Inactive == false && (x.ItemCannotBeSold.HasValue == false || x.ItemCannotBeSold == false)).OrderBy(o => o.ItemLookupCode);

            //Optimize Performance using var MaxReturnRows
            if (MaxReturnRows > 0) items = items.Take(MaxReturnRows);

            return items;
        }
        #endregion Implementation of IItemFactory



        #region Overrides of CacheableFactoryBase

        /// <summary>
        /// An empty markup leaves the query without a WHERE clause, so every Item and ItemClass row
        /// is loaded.
        /// </summary>
        protected override void OnCacheAll()
        {
            var sqlUpdateCache = (SQL_SELECT_ITEMS).Replace("[INACTIVEMARKUP]", GetInactiveQuery());
            this.OnExecuteCacheQuery(sqlUpdateCache);
        }

        /// <summary>
        /// Limits the Item half of the union to rows changed since LatestTimeStamp.
        /// </summary>
        protected override void OnUpdateCached()
        {
            var sqlUpdateCache = (SQL_SELECT_ITEMS).Replace("[INACTIVEMARKUP]", GetInactiveQueryAndGetLatestUpdate());
            base.OnExecuteQuery(sqlUpdateCache);
        }

        /// <summary>
        /// After each command-based query, moves LatestTimeStamp up to the highest DBTimeStamp
        /// returned and never lowers it. Example: watermark 0x10 and rows stamped 0x12 and 0x0F
        /// give 0x12, and the next update asks for rows above 0x0000000000000012. An empty or null
        /// result leaves the watermark unchanged.
        /// </summary>
        protected override IEnumerable<IBaseItem> OnExecuteQuery(SqlCommand sqlCommand)
        {
            var models = base.OnExecuteQuery(sqlCommand);

            if (models != null && models.Any())
                this.LatestTimeStamp = Math.Max(LatestTimeStamp, models.Max(o => o.DBTimeStamp));

            return models;
        }

        /// <summary>
        /// All cached items sorted by lookup code, capped by MaxReturnRows when it is positive.
        /// Inactive items are not filtered out here.
        /// </summary>
        protected override IEnumerable<IBaseItem> OnGetAll()
        {
            return this.GetAllBaseItemCollection();
        }

        #endregion Overrides of CacheableFactoryBase



        #region Private methods

        /// <summary>
        /// An empty string, so the full load has no filter.
        /// </summary>
        private string GetInactiveQuery()
        {
            return String.Empty;
        }

        /// <summary>
        /// Formats the watermark as 16 hex digits with a 0x prefix to compare against the binary
        /// DBTimeStamp column. Example: 255 becomes 0x00000000000000ff.
        /// </summary>
        private string GetInactiveQueryAndGetLatestUpdate()
        {
            return String.Format("WHERE ([Item].DBTimeStamp > 0x{0:x16})", LatestTimeStamp);
        }

        /// <summary>
        /// Ranked search in five tiers: exact lookup code, exact alias, lookup code containing the
        /// text (sorted by code), alias containing the text (in alias order), then description,
        /// category or department containing the text (sorted by description). Example for "cola":
        /// code "COLA" comes first, then an item aliased "cola", then code "COLA12", then a
        /// description "Diet Cola". Distinct keeps an item's first occurrence, so an item matched
        /// by several tiers stays in its earliest one.
        /// </summary>
        private IEnumerable<IBaseItem> GetItemListFromQuery(IEnumerable<IBaseItem> items, string searchCriteria)
        {
            string lowerSearchCriteria = searchCriteria.ToLower();
            
            // Get all alias
            IEnumerable<AliasModel> allAliases = DataCachedManager.GetCachedModels<AliasModel>();

            // by ItemLookupCode
            var itemByIlcExact = items.Where(o => o.ItemLookupCode.Equals(searchCriteria, StringComparison.OrdinalIgnoreCase));

            // by alias
            IEnumerable<IBaseItem> itemByAliasExact = new List<IBaseItem>();
            // Only the first alias that matches exactly is used, so one item at most lands in this
            // tier.
            AliasModel aliasExact = allAliases.Where(o => !string.IsNullOrEmpty(o.Alias)).FirstOrDefault(o => o.Alias.ToLower().Equals(lowerSearchCriteria));
            if (aliasExact != null)
                itemByAliasExact = items.Where(i => i.ID == aliasExact.ItemID);

            // By ItemLookupCode
            IEnumerable<IBaseItem> itemByIlc = items.Where(o => o.ItemLookupCode.IndexOf(lowerSearchCriteria, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(o => o.ItemLookupCode);
            
            // By Alias
            List<IBaseItem> itemByAlias = new List<IBaseItem>();
            
            // One item ID can appear here several times if several of its aliases match. The final
            // Distinct removes those repeats.
            IEnumerable<int> lstAliasContainingId = allAliases.Where(o => !string.IsNullOrEmpty(o.Alias)).Where(o => o.Alias.ToLower().Contains(lowerSearchCriteria)).Select(x => x.ItemID);
            if (lstAliasContainingId != null && lstAliasContainingId.Any())
            {
                foreach (int aliasContain in lstAliasContainingId)
                {
                    var itemModel = items.FirstOrDefault(i => i.ID == aliasContain);
                    if (itemModel != null)
                        itemByAlias.Add(itemModel);
                }
            }

            // By Description, Department, Category
            IEnumerable<IBaseItem> itemByDescDepCat = items.Where(i => (!string.IsNullOrWhiteSpace(i.Description) && i.Description.IndexOf(searchCriteria, StringComparison.OrdinalIgnoreCase) >= 0) ||
                                                                     (!string.IsNullOrWhiteSpace(i.CategoryName) && i.CategoryName.IndexOf(searchCriteria, StringComparison.OrdinalIgnoreCase) >= 0) ||
                                                                     (!string.IsNullOrWhiteSpace(i.DepartmentName) && i.DepartmentName.IndexOf(searchCriteria, StringComparison.OrdinalIgnoreCase) >= 0)).OrderBy(o => o.Description);
            // Every tier is a lazy query over items, so it is evaluated when the caller enumerates
            // the result.
            return itemByIlcExact.Concat(itemByAliasExact).Concat(itemByIlc).Concat(itemByAlias).Concat(itemByDescDepCat).Distinct();
        }

        /// <summary>
        /// When MaxReturnRows is positive, inactive or unsellable items are dropped before the cap,
        /// so the cap counts only sellable items. When MaxReturnRows is 0 or less, the full ranked
        /// list is returned, inactive items included.
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleBaseItemByCriteria(string searchCriteria)
        {
            var retVal = GetItemListFromQuery(this.AllCachedItemModels, searchCriteria);
           
            //Optimize Performance using var MaxReturnRows
            if (MaxReturnRows > 0) retVal = retVal.Where(x => x.Inactive == false && (x.ItemCannotBeSold.HasValue == false || x.ItemCannotBeSold == false)).Take(MaxReturnRows);
            return retVal;
        }

        /// <summary>
        /// With depCat given, this filters by description, department and category and sorts by
        /// description instead of running the ranked search. depCat is "Department/Category"; only
        /// the first two parts of a split count. Example: "Food/Snack" keeps items whose department
        /// contains "Food" and whose category contains "Snack", ignoring case. Without depCat, the
        /// ranked search is used.
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleBaseItemByCriteriaAndDepCat(string searchCriteria, string depCat)
        {
            IEnumerable<IBaseItem> retVal = AllCachedItemModels;
            
            if (!string.IsNullOrWhiteSpace(depCat))
            {
                string dep = string.Empty;
                string cat = string.Empty;
                if (depCat.Contains("/"))
                {
                    string[] depCatSplitValue = depCat.Split('/');
                    dep = depCatSplitValue[0];
                    cat = depCatSplitValue[1];
                }
                else
                {
                    dep = depCat;
                }
                
                // Unlike the other filters, this uses string.Contains, so the description match is
                // case-sensitive.
                retVal = retVal.Where(o => o.Description != null && o.Description.Contains(searchCriteria));

                if (!string.IsNullOrWhiteSpace(depCat))
                {
                    retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.DepartmentName) && o.DepartmentName.IndexOf(dep, StringComparison.OrdinalIgnoreCase) >= 0);

                    if (!string.IsNullOrWhiteSpace(cat))
                    {
                        retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.CategoryName) && o.CategoryName.IndexOf(cat, StringComparison.OrdinalIgnoreCase) >= 0);
                    }
                }

                retVal = retVal.OrderBy(o => o.Description);
            }
            else
            {
                retVal = GetItemListFromQuery(retVal, searchCriteria);
            }

            //Optimize Performance using var MaxReturnRows
            if (MaxReturnRows > 0) retVal = retVal.Where(x => x.Inactive == false && (x.ItemCannotBeSold.HasValue == false || x.ItemCannotBeSold == false)).Take(MaxReturnRows);
            return retVal;
        }

        /// <summary>
        /// Only this method forces a refresh before reading. Instance is this same object, since
        /// the constructor is private.
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleBaseItemByTenderID(int tenderId)
        {
            //as AllCachedItemModels is not full so need cache again
            Instance.ForceUpdateCached();
            return this.AllCachedItemModels.Where(o => o.TenderID == tenderId);
        }

        /// <summary>
        /// "Dep/Cat" matches departments containing Dep and categories equal to Cat, ignoring case.
        /// A value without a slash matches items whose department or category contains it. Example:
        /// "Bev" keeps both department "Beverages" and category "Hot Bev".
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleBaseItemByDepCat(string depCat)
        {
            if (String.IsNullOrWhiteSpace(depCat))
            {
                return new List<IBaseItem>();
            }
            IEnumerable<IBaseItem> retVal = AllCachedItemModels;
            if (depCat.Contains("/"))
            {
                string dep = string.Empty;
                string cat = string.Empty;
                string[] depCatSplitValue = depCat.Split('/');
                dep = depCatSplitValue[0];
                cat = depCatSplitValue[1];

                retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.DepartmentName) && o.DepartmentName.IndexOf(dep, StringComparison.OrdinalIgnoreCase) >= 0);

                if (!string.IsNullOrWhiteSpace(cat))
                {
                    retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.CategoryName) && o.CategoryName.Equals(cat, StringComparison.OrdinalIgnoreCase));
                }
            }
            else
            {
                retVal = retVal.Where(o => (!string.IsNullOrWhiteSpace(o.DepartmentName) && o.DepartmentName.IndexOf(depCat, StringComparison.OrdinalIgnoreCase) >= 0) ||
                                        (!string.IsNullOrWhiteSpace(o.CategoryName) && o.CategoryName.IndexOf(depCat, StringComparison.OrdinalIgnoreCase) >= 0));
            }

            retVal = retVal.OrderBy(o => o.Description);

            //Optimize Performance using var MaxReturnRows
            if (MaxReturnRows > 0) retVal = retVal.Where(x => x.Inactive == false && (x.ItemCannotBeSold.HasValue == false || x.ItemCannotBeSold == false)).Take(MaxReturnRows);
            return retVal;
        }

        /// <summary>
        /// Exact department-code match ignoring case. Sorting by that code keeps the cache order
        /// for codes that differ only in case, because OrderBy is stable.
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleBaseItemByDepCode(string depCode)
        {
            if (string.IsNullOrWhiteSpace(depCode))
            {
                return new List<IBaseItem>();
            }
            
            IEnumerable<IBaseItem> retVal = AllCachedItemModels;
            retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.DepartmentCode) && o.DepartmentCode.Equals(depCode, StringComparison.OrdinalIgnoreCase));
            retVal = retVal.OrderBy(o => o.DepartmentCode);

            //Optimize Performance using var MaxReturnRows
            if (MaxReturnRows > 0) retVal = retVal.Where(x => x.Inactive == false && (x.ItemCannotBeSold.HasValue == false || x.ItemCannotBeSold == false)).Take(MaxReturnRows);
            return retVal;
        }

        /// <summary>
        /// Same rules as the department-code lookup, applied to CategoryCode.
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleBaseItemByCatCode(string catCode)
        {
            if (string.IsNullOrWhiteSpace(catCode))
            {
                return new List<IBaseItem>();
            }
            
            IEnumerable<IBaseItem> retVal = AllCachedItemModels;
            retVal = retVal.Where(o => !string.IsNullOrWhiteSpace(o.CategoryCode) && o.CategoryCode.Equals(catCode, StringComparison.OrdinalIgnoreCase));
            retVal = retVal.OrderBy(o => o.CategoryCode);

            //Optimize Performance using var MaxReturnRows
            if (MaxReturnRows > 0) retVal = retVal.Where(x => x.Inactive == false && (x.ItemCannotBeSold.HasValue == false || x.ItemCannotBeSold == false)).Take(MaxReturnRows);
            return retVal;
        }

        /// <summary>
        /// Matches only aliases that contain the text, ignoring case. Lookup codes and descriptions
        /// are not searched here. The result is empty when no alias matches.
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleItemsByILCDescriptionAliasByFullySearch(string searchCriteria)
        {
            var alias = searchCriteria.ToLower();

            // By Alias
            IEnumerable<AliasModel> allAliases = DataCachedManager.GetCachedModels<AliasModel>();

            //By Alias
            IEnumerable<IBaseItem> retVal = new List<IBaseItem>();

            //By Alias
            IEnumerable<int> aliasContaining = allAliases.Where(o => !string.IsNullOrEmpty(o.Alias)).Where(o => o.Alias.ToLower().Contains(alias)).Select(x => x.ItemID);
            // aliasContaining is a lazy query; the Any check runs it once, and the Contains inside
            // the Where runs it again for each item.
            if (aliasContaining != null && aliasContaining.Any())
            {
                retVal = AllCachedItemModels.Where(i => aliasContaining.Contains(i.ID));
            }

            return retVal;
        }

        private IEnumerable<IBaseItem> GetAllBaseItemCollection()
        {
            return GetAllBaseItemCollection(MaxReturnRows);
        }

        /// <summary>
        /// A maxReturnRows of 0 or less means no cap.
        /// </summary>
        private IEnumerable<IBaseItem> GetAllBaseItemCollection(int maxReturnRows)
        {
            IEnumerable<IBaseItem> retVal = AllCachedItemModels.OrderBy(o => o.ItemLookupCode);
            if (maxReturnRows > 0)
            {
                retVal = retVal.Take(maxReturnRows);
            }

            return retVal;
        }

        /// <summary>
        /// Recomputed on every access: entries with a blank lookup code are dropped and duplicates
        /// removed. Callers that read it several times filter the cache each time.
        /// </summary>
        private IEnumerable<IBaseItem> AllCachedItemModels
        {
            get { return AllCachedModels.Where(x => !string.IsNullOrWhiteSpace(x.ItemLookupCode)).Distinct(); }
        }

        /// <summary>
        /// The database supplies the substitutes' key strings, and the models themselves come from
        /// the cache manager. An empty list is returned when there are no substitutes.
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleBaseItemSubstituteByItemID(Int32 itemID)
        {
            SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_ITEMSILC_SUBSTITUTE_BY_ITEMID);
            sqlCommand.Parameters.AddWithValue("@ItemID", itemID);
            // get list of itemsilc
            List<string> list = this.OnGetValueCollection<string>(sqlCommand);
            if (list == null || list.Count == 0)
            {
                return new List<IBaseItem>();
            }
            return DataCachedManager.GetCachedModels<BaseItemModel>(list.OfType<object>()); // get seleted item from cache
        }

        /// <summary>
        /// Same two-step lookup as for substitutes, driven by the item class's lookup code.
        /// </summary>
        private IEnumerable<IBaseItem> GetMultipleItemsCollectionByItemClassILC(string itemLookupCode)
        {
            SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_ITEMSILC_BY_ITEMCLASS);
            sqlCommand.Parameters.AddWithValue("@ItemLookupCode", itemLookupCode);
            // get list of itemsilc
            List<string> list = this.OnGetValueCollection<string>(sqlCommand);
            if (list == null || list.Count == 0)
            {
                return new List<IBaseItem>();
            }
            return DataCachedManager.GetCachedModels<BaseItemModel>(list.OfType<object>()); // get seleted item from cache
        }

        /// <summary>
        /// OfType keeps only BaseItemModel instances from the mapper output, dropping any null
        /// entries.
        /// </summary>
        protected override IEnumerable<BaseItemModel> MapDataReaderToModel(SqlDataReader dataReader)
        {
            return DataMapping.MapWithoutNotifyPropertyChanged<BaseItemModel>(dataReader).OfType<BaseItemModel>();
        }

        #endregion Private methods

    }
}
