/*
 * Looks up point-of-sale items and fills in what belongs to them: a base item is found first
 * through BaseItemFactory, then the matching Item row is read, and the "full" lookups attach
 * category, department, tax, schedules, quantity discount, supplier, tender, tag-along and parent
 * items, voucher numbering, extended properties and aliases. Queries go through the base class
 * helpers OnExecuteQuery, OnExecuteScalar, OnGetValueCollection and OnExecuteNonQuery.
 * UpdateFullItem can call GetFullByID again for tag-along and parent items, and a per-thread set
 * of IDs being loaded stops that recursion from looping. GetSchemaDiscount turns a quantity
 * discount into up to four levels of prices for the regular price and price levels A, B and C.
 * UpdateItemQuantity joins stock changes into one SQL batch and reports failure as a tuple rather
 * than throwing.
 */
namespace SelneRia.POS.Models.Transaction.Factories
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Xml;

    using SelneRia.POS.Core.Shared;
    using SelneRia.POS.Core.Shared.BaseClasses;
    using SelneRia.POS.Core.Shared.Contracts.Models;
    using SelneRia.POS.Core.Shared.Enumerations;
    using SelneRia.POS.Core.Shared.Helpers;
    using SelneRia.POS.Core.Shared.Utilities;

    #endregion

    /// <summary>
    /// Singleton factory for item models, built on CacheableFactoryBase so that GetFullByID can
    /// read through the cache when asked; the private constructor means callers reach it only
    /// through Instance.
    /// </summary>
    class ItemFactory : CacheableFactoryBase<IItem, ItemModel>, IItemFactory
    {
        #region Static Fields

        /// <summary>
        /// Reads one Item row by ID and adds a computed AvailableQuantity column, on hand minus
        /// committed; for example Quantity 10 and QuantityCommitted 3 give 7.
        /// </summary>
        private const string SQL_SELECT_SINGLE_ITEM_BY_ID =
            "SELECT TOP(1) *, AvailableQuantity = Quantity - QuantityCommitted FROM [Item] WITH(NOLOCK)  WHERE [ID]=@ID";
        /// <summary>
        /// One row per component of the item class with the given lookup code, in component ID
        /// order, carrying the component's price and quantity and the class's UseComponentPrice
        /// flag as extra columns; because Item is left-joined, a component whose item row is
        /// missing still yields a row with null item columns.
        /// </summary>
        private const string SQL_SELECT_ITEM_BY_ITEMCLASS = @"SELECT Item.*, ItemClassComponent.Price as ComponentPrice, ItemClassComponent.Quantity as ComponentQuantity, ItemClass.UseComponentPrice as IsUseComponentPrice 
FROM ItemClassComponent WITH(NOLOCK)
LEFT JOIN Item ON ItemClassComponent.ItemID = Item.ID 
LEFT JOIN ItemClass ON ItemClassComponent.ItemClassID = ItemClass.ID 
WHERE ItemClass.ItemLookupCode = @ItemClassLookupCode Order by ItemClassComponent.ID";
        /// <summary>
        /// Joins Item to Kit so that each component of the kit comes back as an Item row plus the
        /// Kit quantity as KitQuantity.
        /// </summary>
        private const string SQL_SELECT_ITEMS_BY_KIT =
            "SELECT [Item].*, [Kit].[Quantity] AS KitQuantity  FROM [Item], [Kit] WITH(NOLOCK) WHERE[Kit].[KitItemID] = @KitItemID" +
            " AND[Item].[ID] = [Kit].[ComponentItemID]";
        /// <summary>
        /// Selects every item whose ItemType column equals 9; GetAllVoucherItem returns these rows
        /// as they are.
        /// </summary>
        private const string SQL_SELECT_ALLVOUCHERITEMS = "SELECT [Item].* FROM[Item] WITH(NOLOCK) WHERE [Item].ItemType = 9"; 

        /// <summary>
        /// GROUP BY on Detail1 yields each distinct value once for the item class; the next two
        /// queries do the same for Detail2 and Detail3, and none of them sets an order.
        /// </summary>
        private const string SQL_SELECT_DIMENSION1ITEMS_ITEMMATRIX_SHORT =
            "Select Detail1 from ItemClassComponent where ItemClassID = @ItemClassID group by Detail1";
        private const string SQL_SELECT_DIMENSION2ITEMS_ITEMMATRIX_SHORT =
            "Select Detail2 from ItemClassComponent where ItemClassID = @ItemClassID group by Detail2";
        private const string SQL_SELECT_DIMENSION3ITEMS_ITEMMATRIX_SHORT =
            "Select Detail3 from ItemClassComponent where ItemClassID = @ItemClassID group by Detail3";
        /// <summary>
        /// A component matches only when the class and all three details are equal; with SQL
        /// equality a NULL column never matches, and an empty-string detail matches only an
        /// empty-string column.
        /// </summary>
        private const string SQL_SELECT_COMPONENITEM_BY_CRITERIA =
            "Select * from Item i join ItemClassComponent icc on i.ID = icc.ItemID where icc.ItemClassID = @ItemClassID and icc.Detail1 = @detail1 and icc.Detail2=@detail2 and icc.Detail3 = @detail3";
        /// <summary>
        /// Returns item columns and component columns for every component of the class, with the
        /// three detail columns named explicitly.
        /// </summary>
        private const string SQL_SELECT_COMPONENITEM_BY_ITEMCLASSID =
            "Select *, icc.Detail1 as Detail1, icc.Detail2 as Detail2, icc.Detail3 as Detail3 from Item i WITH(NOLOCK) join ItemClassComponent icc on i.ID = icc.ItemID where icc.ItemClassID = @ItemClassID";

        /// <summary>
        /// Composite format: {0} is subtracted from Quantity, {1} is added to QuantityCommitted,
        /// {3} is subtracted from BuydownQuantity and {2} is the item ID; both LastSold and
        /// LastUpdated are stamped with the server time.
        /// </summary>
        private const string SQL_UPDATE_ITEM_QUANTITY =
            "UPDATE [Item] SET [Quantity] -= {0}, [QuantityCommitted] += {1}, [BuydownQuantity] -={3}, [LastSold] = GETDATE(), [LastUpdated] = GETDATE() WHERE [ID]= {2}";
        /// <summary>
        /// Same change as the template above but leaves LastSold untouched; UpdateItemQuantity
        /// picks it when the entry's Quantity is zero.
        /// </summary>
        private const string SQL_UPDATE_ITEM_QUANTITY_WITHOUT_LASTSOLD =
            "UPDATE [Item] SET [Quantity] -= {0}, [QuantityCommitted] += {1}, [BuydownQuantity] -={3}, [LastUpdated] = GETDATE() WHERE [ID]= {2}"; 

        /// <summary>
        /// Sums QuantityPurchased over every hold entry of the item; ISNULL turns the empty case
        /// into 0, e.g. entries of 2 and 1.5 give 3.5 and no entries give 0.
        /// </summary>
        private const string SQL_GET_HOLDING_QTY = @"SELECT ISNULL(SUM(QuantityPurchased), 0) AS QuantityHold
FROM TransactionHoldEntry 
INNER JOIN TransactionHold ON [TransactionHold].ID =  [TransactionHoldEntry].TransactionHoldID
WHERE ItemID = @ItemID";

        /// <summary>
        /// Created on first read of Instance and reused afterwards.
        /// </summary>
        private static IItemFactory instance;

        /// <summary>
        /// IDs whose tag-along and parent items are being loaded by UpdateFullItem on the current
        /// thread; ThreadStatic gives each thread its own set, which starts as null on every
        /// thread.
        /// </summary>
        [ThreadStatic]
        private static HashSet<int> loadingItemIds;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Private so that Instance is the only way to obtain the factory.
        /// </summary>
        private ItemFactory()
        {
        }

        #endregion



        /// <summary>
        /// Creates the factory the first time it is read; later reads return the same object.
        /// </summary>
        public static IItemFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ItemFactory();
                }

                return instance;
            }
        }

        #region Properties

        /// <summary>
        /// Gives CacheableFactoryBase the table name "Item" for this factory's models.
        /// </summary>
        protected override string TableName
        {
            get
            {
                return "Item";
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// With isGetFromCacheVault false the cache is skipped and the item comes from
        /// BaseItemFactory plus the Item table; with true a cached model is preferred. Any non-null
        /// result, cached or not, is enriched by UpdateFullItem, which issues further lookups for
        /// every related ID that is non-zero.
        /// </summary>
        public IItem GetFullByID(int id, bool isGetFromCacheVault = false)
        {
            // Calls the private two-argument OnGetByID of this class, which decides between cache
            // and database.
            IItem item = this.OnGetByID(id, isGetFromCacheVault) as IItem;
            if (item != null)
            {
                this.UpdateFullItem(item);
            }

            return item;
        }

        /// <summary>
        /// Same lookup as GetByILC, then UpdateFullItem when an item was found; a null result from
        /// GetByILC is returned without enrichment.
        /// </summary>
        public IItem GetFullByILC(string ilc)
        {
            IItem item = this.GetByILC(ilc);
            if (item != null)
            {
                this.UpdateFullItem(item);
            }

            return item;
        }

        /// <summary>
        /// Finds the base item by lookup code, then decides whether the base item is enough or
        /// whether the Item row must be read; an unknown code gives null.
        /// </summary>
        public IItem GetByILC(string ilc)
        {
            var baseItem = BaseItemFactory.Instance.GetByILC(ilc);
            if (baseItem == null)
            {
                return null; // do not do anything for barcode that does not exist!
            }

            // Sales, by-weight and non-inventory items, and any item whose SubID contains
            // "itemclass" in any letter case (e.g. "ItemClass_7"), are returned as the base item
            // itself without querying the Item table; the as-cast gives null if the base item
            // object does not implement IItem.
            if (baseItem.ItemType == ItemType.Sales || baseItem.ItemType == ItemType.ByWeight || baseItem.ItemType == ItemType.NonInventory
                || (!String.IsNullOrWhiteSpace(baseItem.SubID) && baseItem.SubID.ToLower().Contains("itemclass")))
            {
                return baseItem as IItem;
            }

            // All other item types are read from the Item table by the base item's ID.
            return this.GetItemByBaseItem(baseItem);            
        }

        /// <summary>
        /// Returns every component item of the item class with that lookup code, each passed
        /// through UpdateFullItem, so one call costs a set of extra lookups per component.
        /// </summary>
        public IEnumerable<IItem> GetItemClassCollectionByItemLookupCode(string itemLookupCode){

            SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_ITEM_BY_ITEMCLASS);
            sqlCommand.Parameters.AddWithValue("@ItemClassLookupCode", itemLookupCode);

            // A null or empty result skips enrichment and is returned as it came back.
            var items = this.OnExecuteQuery(sqlCommand);

            if (items != null && items.Any())
            {
                foreach (IItem item in items)
                {
                    this.UpdateFullItem(item);
                }

            }

            return items;
        }

        /// <summary>
        /// Kit components come back with their KitQuantity column but are not passed through
        /// UpdateFullItem, so related entities are not loaded.
        /// </summary>
        public IEnumerable<IItem> GetCollectionKitItemsByKitItemID(int kitItemID)
        {
            SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_ITEMS_BY_KIT);
            sqlCommand.Parameters.AddWithValue("@KitItemID", kitItemID);

            IEnumerable<IItem> items = this.OnExecuteQuery(sqlCommand);

            return items;
        }

        /// <summary>
        /// Runs three separate queries for the distinct Detail1, Detail2 and Detail3 values of the
        /// class and returns them in that order in one tuple; the commands are disposed when the
        /// method leaves the nested using blocks.
        /// </summary>
        public Tuple<ObservableCollection<string>, ObservableCollection<string>, ObservableCollection<string>> Get3DimensionListForMatrixItem(int itemClassID)
        {
            using (var sqlDimension1Command = new SqlCommand(SQL_SELECT_DIMENSION1ITEMS_ITEMMATRIX_SHORT))
            {
                sqlDimension1Command.Parameters.AddWithValue("@ItemClassID", itemClassID);

                using (var sqlDimension2Command = new SqlCommand(SQL_SELECT_DIMENSION2ITEMS_ITEMMATRIX_SHORT))
                {
                    sqlDimension2Command.Parameters.AddWithValue("@ItemClassID", itemClassID);

                    using (var sqlDimension3Command = new SqlCommand(SQL_SELECT_DIMENSION3ITEMS_ITEMMATRIX_SHORT))
                    {
                        sqlDimension3Command.Parameters.AddWithValue("@ItemClassID", itemClassID);

                        // The query results are copied into new observable collections; since the
                        // SQL has no ORDER BY, the order of values is whatever the server returns.
                        var firstDetails = new ObservableCollection<string>(this.OnGetValueCollection<string>(sqlDimension1Command));
                        if (firstDetails == null)
                        {
                            firstDetails = new ObservableCollection<string>();
                        }

                        ObservableCollection<string> secondDetails =
                            new ObservableCollection<string>(this.OnGetValueCollection<string>(sqlDimension2Command)) ?? new ObservableCollection<string>();

                        ObservableCollection<string> thirdDetails =
                            new ObservableCollection<string>(this.OnGetValueCollection<string>(sqlDimension3Command)) ?? new ObservableCollection<string>();

                        return new Tuple<ObservableCollection<string>, ObservableCollection<string>, ObservableCollection<string>>(
                            firstDetails,
                            secondDetails,
                            thirdDetails);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the one component whose three details all match; zero rows or several rows both
        /// give null. The item is not passed through UpdateFullItem.
        /// </summary>
        public IItem GetComponentFullItemByCriteria(int itemClassId, string detail1, string detail2, string detail3)
        {
            using (var sqlCommandSelectMatrixItemByCriteria = new SqlCommand(SQL_SELECT_COMPONENITEM_BY_CRITERIA))
            {
                sqlCommandSelectMatrixItemByCriteria.Parameters.AddWithValue("@ItemClassID", itemClassId);
                sqlCommandSelectMatrixItemByCriteria.Parameters.AddWithValue("@detail1", detail1);
                sqlCommandSelectMatrixItemByCriteria.Parameters.AddWithValue("@detail2", detail2);
                sqlCommandSelectMatrixItemByCriteria.Parameters.AddWithValue("@detail3", detail3);

                var item = this.OnExecuteQuery(sqlCommandSelectMatrixItemByCriteria);
                // Count and First each enumerate the result, so a lazily built sequence would be
                // walked twice.
                if (item != null && item.Count() == 1)
                {
                    return item.First();
                }
            }

            return null;
        }

        /// <summary>
        /// True when at least one Item row has exactly this lookup code; a null code is searched as
        /// the empty string.
        /// </summary>
        public bool ValidateLookupCode(string lookupCode)
        {
            using (var command = new SqlCommand("SELECT CAST(CASE WHEN EXISTS(SELECT * FROM [dbo].[Item] WITH(NOLOCK) where[ItemLookupCode] = @ItemLookupCode) THEN 1 ELSE 0 END AS BIT)"))
            {
                command.Parameters.AddWithValue("@ItemLookupCode", lookupCode ?? string.Empty);
                // OnExecuteScalar returns a nullable value here, so comparing with true turns a
                // null result into false.
                return this.OnExecuteScalar<bool>(command) == true;
            }
        }

        /// <summary>
        /// Every component item of the class with its detail columns; these items are not passed
        /// through UpdateFullItem.
        /// </summary>
        public IEnumerable<IItem> GetCollectionComponentFullByItemClassID(int itemClassId)
        {
            var sqlCommandSelectMatrixItemByItemClassId = new SqlCommand(SQL_SELECT_COMPONENITEM_BY_ITEMCLASSID);
            sqlCommandSelectMatrixItemByItemClassId.Parameters.AddWithValue("@ItemClassID", itemClassId);

            var item = this.OnExecuteQuery(sqlCommandSelectMatrixItemByItemClassId);
            return item;
        }
        #endregion

        /// <summary>
        /// Cache path: a cached model is returned at once; on a miss the full base item is fetched.
        /// Without the cache, or when that fetch finds nothing, the plain base item is fetched; if
        /// that is also missing the result is null. The id must be a boxed int, or the unboxing
        /// cast throws InvalidCastException.
        /// </summary>
        private IItem OnGetByID(object id, bool isGetFromCacheVault)
        {
            IBaseItem baseItem = null;

            if (isGetFromCacheVault)
            {
                // Asks CacheableFactoryBase for the model before touching the database.
                var model = base.OnGetByID(id);

                if (model != null)
                {
                    // A cached model is returned without re-reading the Item table, so its
                    // quantities are those held in the cache.
                    return model;
                }

                baseItem = BaseItemFactory.Instance.GetFullByID((int)id);
            }

            if (baseItem == null)
            {
                // Reached both when the cache was not asked and when the cache path found no full
                // base item.
                baseItem = BaseItemFactory.Instance.GetByID((int)id);

                if (baseItem == null)
                {
                    return null; // do not do anything for barcode that does not exist!
                }
            }

            // The base item only proves the ID exists; the returned model is the Item table row.
            return this.GetItemByBaseItem(baseItem);
        }

        /// <summary>
        /// Reads the Item row for the base item's ID; more than one row throws with the lookup code
        /// in the message, no row gives null, and one row is returned as an ItemModel.
        /// </summary>
        private IItem GetItemByBaseItem(IBaseItem baseItem)
        {
            SqlCommand sqlCommand = new SqlCommand(SQL_SELECT_SINGLE_ITEM_BY_ID);

            sqlCommand.Parameters.AddWithValue("@ID", baseItem.ID);

            IEnumerable<IItem> items = this.OnExecuteQuery(sqlCommand);

            if (items.Count() > 1)
            {
                // SharedConstants.ITEM_ACTION_ITEMCOUNTMORETHANONE_MESSAGE is formatted with the
                // item lookup code.
                throw new Exception(string.Format(SharedConstants.ITEM_ACTION_ITEMCOUNTMORETHANONE_MESSAGE, baseItem.ItemLookupCode));
            }

            if (items.Count() <= 0)
            {
                // The base item may be cached by its SubID; if the item doesn't really exist it is removed from the cache.
                DataCachedManager.RemoveModel<BaseItemModel>(baseItem.SubID);
                return null;
            }

            // The as-cast gives null if the row object is not an ItemModel, and that null is
            // returned.
            var resultProcedure = items.First() as ItemModel;
            return resultProcedure;
        }

        /// <summary>
        /// Adds Price, PriceA, PriceB, PriceC, PriceMustBeEntered, ExtendedDescription and
        /// SalePrice to the column list that CacheableFactoryBase returns, appending to that same
        /// list object.
        /// </summary>
        protected override List<string> OnGetIgnoreUpdateColumns()
        {
            var result = base.OnGetIgnoreUpdateColumns();
            result.Add("Price");
            result.Add("PriceA");
            result.Add("PriceB");
            result.Add("PriceC");
            result.Add("PriceMustBeEntered");
            result.Add("ExtendedDescription");
            result.Add("SalePrice");
            return result;
        }


        /// <summary>
        /// Builds an ItemModel in memory without touching the database, with an empty quantity
        /// discount; the description is "Item " plus the code, e.g. "A100" becomes "Item A100".
        /// </summary>
        public IItem zCreateTestItem(string ilc, string key, double quantity, decimal price, decimal cost)
        {
            return new ItemModel
                          {
                              ItemLookupCode = ilc,
                              Description = "Item " + ilc,
                              Quantity = quantity,
                              QuantityDiscount = new QuantityDiscountModel(),
                              Price = price,
                              Cost = cost,
                          };
        }

        /// <summary>
        /// Builds one UPDATE per entry, joins them with new lines and sends them in a single
        /// OnExecuteNonQuery call. An empty list sends nothing but still reports (true, ""); any
        /// exception while building or executing gives (false, exception text) instead of
        /// propagating.
        /// </summary>
        public Tuple<bool, string> UpdateItemQuantity(IList<IUpdatingItem> items)
        {
            try
            {                
                string sqlQuery = String.Empty;

                // For both item kinds, a non-zero Quantity uses the template that stamps LastSold
                // and a zero Quantity uses the one that does not.
                foreach (var item in items)
                {
                    //wholenumber buydown
                    if (item.Item.ItemType == ItemType.WholeNumberBuydown)
                    {
                        //update whole number item after transaction complete
                        if (item.Quantity != 0)
                        {
                            // Whole-number buydown items change only BuydownQuantity: Quantity and
                            // QuantityCommitted get 0, so on hand and committed stay the same
                            // while LastSold is stamped.
                            sqlQuery += String.Format(SQL_UPDATE_ITEM_QUANTITY, 0, 0, item.ID, SqlBuilderHelper.ToSQLString(item.BuydownQuantity)) + Environment.NewLine;
                        }
                        else if (item.Quantity == 0) //wholenumber buydown when return or exchange
                        {
                            // Zero Quantity for a whole-number buydown item: BuydownQuantity still
                            // changes, LastUpdated is stamped, LastSold is not.
                            sqlQuery += String.Format(SQL_UPDATE_ITEM_QUANTITY_WITHOUT_LASTSOLD, 0, 0, item.ID, SqlBuilderHelper.ToSQLString(item.BuydownQuantity)) + Environment.NewLine;
                        }
                    }
                    else //main
                    {
                        if (item.Quantity != 0)
                        {
                            // On hand drops by Quantity and committed rises by QuantityCommitted;
                            // e.g. Quantity 3 lowers on hand by 3, while Quantity -1 raises it by
                            // 1 because "-= -1" adds. Values go through
                            // SqlBuilderHelper.ToSQLString before being placed in the text.
                            sqlQuery += String.Format(SQL_UPDATE_ITEM_QUANTITY, SqlBuilderHelper.ToSQLString(item.Quantity), SqlBuilderHelper.ToSQLString(item.QuantityCommitted), item.ID, SqlBuilderHelper.ToSQLString(item.BuydownQuantity)) + Environment.NewLine;
                        }
                        else if (item.Quantity == 0)
                        {
                            // With Quantity 0 the Quantity change is zero, but QuantityCommitted
                            // and BuydownQuantity are still applied and LastUpdated is stamped.
                            sqlQuery += String.Format(SQL_UPDATE_ITEM_QUANTITY_WITHOUT_LASTSOLD, SqlBuilderHelper.ToSQLString(item.Quantity), SqlBuilderHelper.ToSQLString(item.QuantityCommitted), item.ID, SqlBuilderHelper.ToSQLString(item.BuydownQuantity)) + Environment.NewLine;
                        }
                    }
                }
                // Skips the database call when no statement was built.
                if (!string.IsNullOrEmpty(sqlQuery))
                {
                    this.OnExecuteNonQuery(sqlQuery);
                }
                return new Tuple<bool, string>(true, string.Empty);
            }
            catch (Exception e)
            {
                // ToString on the exception gives its type, message and stack trace, which becomes
                // the second tuple element.
                return new Tuple<bool, string>(false, e.ToString());
            }
        }

        /// <summary>
        /// Voucher rows are returned straight from the query with no related entities loaded.
        /// </summary>
        public IEnumerable<IItem> GetAllVoucherItem()
        {
            var sqlCommand = new SqlCommand(SQL_SELECT_ALLVOUCHERITEMS);
            return this.OnExecuteQuery(sqlCommand);
        }

        /// <summary>
        /// Total quantity of the item held in transaction holds, with 0 when the query yields null;
        /// item must not be null because its ID is read first.
        /// </summary>
        public double Item_HoldingQuantity(IItem item)
        {
            var result = 0d;
            using (var command = new SqlCommand(SQL_GET_HOLDING_QTY))
            {
                command.Parameters.AddWithValue("@ItemID", item.ID);
                result = this.OnExecuteScalar<double>(command) ?? 0;
            }
            return result;
        }
        /// <summary>
        /// Recomputes SchemaDiscount from the item's current QuantityDiscount whatever its type;
        /// for other types the result is a model at level None with no prices filled.
        /// </summary>
        public void UpdateSchemaDiscount(IItem itemModel)
        {
            // The as-cast gives null if SchemaDiscountModel does not implement ISchemaDiscount.
            itemModel.SchemaDiscount = GetSchemaDiscount(itemModel) as ISchemaDiscount;
        }

        /// <summary>
        /// Loads related entities onto the item in place. Each lookup runs only when its ID is
        /// non-zero; a zero ID leaves the property as it was. The quantity discount is loaded
        /// before the schema discount because GetSchemaDiscount reads it.
        /// </summary>
        private void UpdateFullItem(IItem currentItemModel)
        {
            if (currentItemModel.CategoryID != 0)
            {
                currentItemModel.Category = CategoryFactory.Instance.GetByID(currentItemModel.CategoryID);
            }

            if (currentItemModel.DepartmentID != 0)
            {
                currentItemModel.Department = DepartmentFactory.Instance.GetByID(currentItemModel.DepartmentID);
            }

            if (currentItemModel.TaxID != 0)
            {
                currentItemModel.ItemTax = ItemTaxFactory.Instance.GetByID(currentItemModel.TaxID);
            }

            if (currentItemModel.SaleScheduleID != 0)
            {
                currentItemModel.SaleSchedule = ScheduleFactory.Instance.GetByID(currentItemModel.SaleScheduleID);
            }

            // QuantityDiscount must be set before GetSchemaDiscount runs, since that method
            // computes from it.
            if (currentItemModel.QuantityDiscountID != 0)
            {
                currentItemModel.QuantityDiscount = QuantityDiscountFactory.Instance.GetByID(currentItemModel.QuantityDiscountID);

                // A returned discount with ID 0 is treated like no discount, and SchemaDiscount is
                // left unchanged.
                if (currentItemModel.QuantityDiscount != null && currentItemModel.QuantityDiscount.ID != 0)
                {
                    // Only mix-and-match by amount, mix-and-match by number and unit-amount
                    // discounts produce a schema discount here; other types keep whatever
                    // SchemaDiscount held.
                    if (currentItemModel.QuantityDiscount.Type == QuantityDiscountType.MixAndMatchByAmount
                        || currentItemModel.QuantityDiscount.Type == QuantityDiscountType.MixAndMatchByNumber
                        || currentItemModel.QuantityDiscount.Type == QuantityDiscountType.UnitAmount)
                    {
                        currentItemModel.SchemaDiscount = GetSchemaDiscount(currentItemModel) as ISchemaDiscount;
                    }
                }
            }

            if (currentItemModel.MessageID != 0)
            {
                currentItemModel.Message = ItemMessageFactory.Instance.GetByID(currentItemModel.MessageID);
            }

            if (currentItemModel.SupplierID != 0)
            {
                currentItemModel.Supplier = SupplierFactory.Instance.GetByID(currentItemModel.SupplierID);
            }

            if (currentItemModel.TenderID != 0)
            {
                currentItemModel.Tender = TenderFactory.Instance.GetByID(currentItemModel.TenderID);
            }

            // Tag-along and parent items are loaded fully and bypass the cache. Their own
            // tag-along and parent items are then loaded in turn, except items already being
            // loaded further up the same chain, which are left untouched.
            if (loadingItemIds == null)
            {
                // ThreadStatic fields have no per-thread initializer, so each thread creates its
                // set on first use.
                loadingItemIds = new HashSet<int>();
            }

            // The ID is added before any recursive load; e.g. item 5 with tag-along 7, and item 7
            // with parent 5: loading 5 loads 7, which sees 5 in the set and skips it, so item 7's
            // ParentItemEntity is left unset.
            loadingItemIds.Add(currentItemModel.ID);
            try
            {
                if (currentItemModel.TagAlongItem != 0 && !loadingItemIds.Contains(currentItemModel.TagAlongItem))
                {
                    // Each level of tag-along or parent goes through GetFullByID again, so a chain
                    // of n linked items makes n nested calls.
                    currentItemModel.TagAlongItemEntity = GetFullByID(currentItemModel.TagAlongItem, false);
                }

                if (currentItemModel.ParentItem != 0 && !loadingItemIds.Contains(currentItemModel.ParentItem))
                {
                    currentItemModel.ParentItemEntity = GetFullByID(currentItemModel.ParentItem, false);
                }
            }
            finally
            {
                // Runs even when a nested load throws, so a failed load does not block the same ID
                // on this thread later. Only the current chain is tracked, so if tag-along and
                // parent are the same item it is loaded twice.
                loadingItemIds.Remove(currentItemModel.ID);
            }

            // The blocking schedule is loaded after the tag-along and parent items, outside the
            // recursion guard.
            if (currentItemModel.BlockSalesScheduleID != 0)
            {
                currentItemModel.BlockSalesSchedule = ScheduleFactory.Instance.GetByID(currentItemModel.BlockSalesScheduleID);
            }

            // Voucher numbering is loaded only for voucher items whose IsAutogenerated is true;
            // null or false leaves VoucherFormatNumber as it was.
            if (currentItemModel.ItemType == ItemType.VoucherItem)
            {
                if (currentItemModel.IsAutogenerated.HasValue)
                {
                    if (currentItemModel.IsAutogenerated.Value)
                    {
                        currentItemModel.VoucherFormatNumber = VoucherFormatNumberFactory.Instance.GetByItemID(currentItemModel.ID);

                        if (currentItemModel.VoucherFormatNumber == null)
                        {
                            // Without a stored format number the item gets an unsaved one (ID 0)
                            // with seed 1.
                            currentItemModel.VoucherFormatNumber = new VoucherFormatNumberModel()
                                                                       {
                                                                           ID = 0,
                                                                           ItemID = currentItemModel.ID,
                                                                           SeedNumber = 1
                                                                       };
                        }
                    }
                }
            }

            // Extended properties come from the ItemExt row's XmlData; without that row the item's
            // extended fields are left as they were.
            var extModel = ItemExtFactory.Instance.GetByItemID(currentItemModel.ID);
            if (extModel != null)
            {
                currentItemModel.ExtendedPropertyXML = extModel.XmlData;

                if (!string.IsNullOrWhiteSpace(currentItemModel.ExtendedPropertyXML))
                {
                    // A blank XML string leaves ExtendedPropertyCollection unchanged; otherwise
                    // the parsed dictionary replaces it, even when empty.
                    currentItemModel.ExtendedPropertyCollection =
                        this.LoadExtendedPropertiesFromXml(currentItemModel.ExtendedPropertyXML);

                    if (currentItemModel.ExtendedPropertyCollection != null && currentItemModel.ExtendedPropertyCollection.Any())
                    {
                        bool wholeNumber = false;
                        // WholeNumber changes only if the key exists and bool.TryParse accepts the
                        // value, e.g. "True" or "false" in any case; "1" or "yes" fail and leave
                        // WholeNumber unchanged.
                        if (currentItemModel.ExtendedPropertyCollection.ContainsKey("WholeNumber") && bool.TryParse(currentItemModel.ExtendedPropertyCollection["WholeNumber"], out wholeNumber))
                        {
                            currentItemModel.WholeNumber = wholeNumber;
                        }
                    }
                }
            }

            // Always replaced with a new collection built from the alias lookup for this item ID.
            currentItemModel.AliasCollection =
                new ObservableCollection<IAlias>(AliasFactory.Instance.GetCollectionByItemID(currentItemModel.ID));
        }

        /// <summary>
        /// Expects a root ExtendedProperties element whose child elements each carry a Name
        /// attribute; e.g. a child with Name="WholeNumber" and text "true" gives the entry
        /// WholeNumber → "true". A repeated name keeps the last value.
        /// </summary>
        private Dictionary<string, string> LoadExtendedPropertiesFromXml(string xml)
        {
            var result = new Dictionary<string, string>();
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the XML are not
                // fetched while loading.
                doc.XmlResolver = null;
                doc.LoadXml(xml);

                // Only direct children of a root named ExtendedProperties are read; any other root
                // yields an empty dictionary.
                XmlNodeList propertiesXmlNodes = doc.SelectNodes("/ExtendedProperties/*");
                foreach (XmlNode node in propertiesXmlNodes)
                {
                    // A child without a Name attribute throws here; the catch then returns the
                    // entries read so far.
                    var name = node.Attributes["Name"].Value;
                    result[name] = node.InnerText;
                }

                return result;
            }

            catch
            {
                // Malformed XML or a bad node gives the partial or empty dictionary instead of an
                // exception.
                return result;
            }
        }

        /// <summary>
        /// Starts from a model at level None, which this method never changes. For the three
        /// mix-and-match or unit-amount types, each of the four levels whose Quantity is above zero
        /// gets a base price and prices A, B and C; levels with quantity zero keep their default
        /// prices. Mix-and-match by amount uses percentages off; the other two types use the
        /// discount's own prices.
        /// </summary>
        private SchemaDiscountModel GetSchemaDiscount(IItem itemModel)
        {
            SchemaDiscountModel schemaDiscount = new SchemaDiscountModel() { CurrentSchemaDicountLevel = SchemaDicountLevel.None };

            if (itemModel.QuantityDiscount != null)
            {
                if (itemModel.QuantityDiscount.Type == QuantityDiscountType.MixAndMatchByAmount
                        || itemModel.QuantityDiscount.Type == QuantityDiscountType.MixAndMatchByNumber
                        || itemModel.QuantityDiscount.Type == QuantityDiscountType.UnitAmount)
                {
                    // False for mix-and-match by number and unit amount, which take the
                    // fixed-price branches below.
                    bool isMixAndMatchByAmount = itemModel.QuantityDiscount.Type == QuantityDiscountType.MixAndMatchByAmount;

                    // Working values for the percent-off branch; every level assigns them before
                    // use, so one level's values never leak into the next.
                    decimal sPrice1_calc = 0;
                    decimal sPrice1A_calc = 0;
                    decimal sPrice1B_calc = 0;
                    decimal sPrice1C_calc = 0;

                    if (itemModel.QuantityDiscount.Quantity1 > 0)
                    {
                        //Level 1

                        if (!isMixAndMatchByAmount)
                        {
                            // DiscountOddItems true: each discount price is copied as set, and a
                            // zero price falls back to the item's price for that level, or to the
                            // regular Price when that level's price is also zero.
                            if (itemModel.QuantityDiscount.DiscountOddItems)
                            {
                                schemaDiscount.Price1 = itemModel.QuantityDiscount.Price1;
                                if (schemaDiscount.Price1 == 0)
                                {
                                    schemaDiscount.Price1 = itemModel.Price;
                                }

                                // E.g. Price1A 0, PriceA 0 and Price 5 give Price1A 5; Price1A 0
                                // and PriceA 6 give 6.
                                if (itemModel.QuantityDiscount.Price1A != 0)
                                {
                                    schemaDiscount.Price1A = itemModel.QuantityDiscount.Price1A;
                                }
                                else
                                {
                                    schemaDiscount.Price1A = itemModel.PriceA == 0 ? itemModel.Price : itemModel.PriceA;
                                }

                                if (itemModel.QuantityDiscount.Price1B != 0)
                                {
                                    schemaDiscount.Price1B = itemModel.QuantityDiscount.Price1B;
                                }
                                else
                                {
                                    schemaDiscount.Price1B = itemModel.PriceB == 0 ? itemModel.Price : itemModel.PriceB;
                                }

                                if (itemModel.QuantityDiscount.Price1C != 0)
                                {
                                    schemaDiscount.Price1C = itemModel.QuantityDiscount.Price1C;
                                }
                                else
                                {
                                    schemaDiscount.Price1C = itemModel.PriceC == 0 ? itemModel.Price : itemModel.PriceC;
                                }
                            }
                            else
                            {
                                //qdPrice * quantity + price item ** odd item ** / quantity

                                schemaDiscount.Price1 = (itemModel.QuantityDiscount.Price1 * (decimal)itemModel.QuantityDiscount.Quantity1 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity1 - itemModel.QuantityDiscount.Quantity1))) / (decimal)itemModel.QuantityDiscount.Quantity1;
                                // In the formula above the item Price is multiplied by Quantity1 −
                                // Quantity1, which is 0, so the result equals
                                // QuantityDiscount.Price1; e.g. Price1 8 and Quantity1 3 give (24
                                // + 0) / 3 = 8. A zero result falls back to Price.
                                if (schemaDiscount.Price1 == 0)
                                {
                                    schemaDiscount.Price1 = itemModel.Price;
                                }

                                if (itemModel.QuantityDiscount.Price1A != 0)
                                {
                                    // Same weighting for level A; e.g. Price1A 4.5 and Quantity1 2
                                    // give (9 + 0) / 2 = 4.5. A zero Price1A skips the formula and
                                    // uses PriceA, or Price when PriceA is zero.
                                    schemaDiscount.Price1A = (itemModel.QuantityDiscount.Price1A * (decimal)itemModel.QuantityDiscount.Quantity1 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity1 - itemModel.QuantityDiscount.Quantity1))) / (decimal)itemModel.QuantityDiscount.Quantity1;
                                }
                                else
                                {
                                    schemaDiscount.Price1A = itemModel.PriceA == 0 ? itemModel.Price : itemModel.PriceA;
                                }

                                if (itemModel.QuantityDiscount.Price1B != 0)
                                {
                                    schemaDiscount.Price1B = (itemModel.QuantityDiscount.Price1B * (decimal)itemModel.QuantityDiscount.Quantity1 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity1 - itemModel.QuantityDiscount.Quantity1))) / (decimal)itemModel.QuantityDiscount.Quantity1;
                                }
                                else
                                {
                                    schemaDiscount.Price1B = itemModel.PriceB == 0 ? itemModel.Price : itemModel.PriceB;
                                }

                                if (itemModel.QuantityDiscount.Price1C != 0)
                                {
                                    schemaDiscount.Price1C = (itemModel.QuantityDiscount.Price1C * (decimal)itemModel.QuantityDiscount.Quantity1 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity1 - itemModel.QuantityDiscount.Quantity1))) / (decimal)itemModel.QuantityDiscount.Quantity1;
                                }
                                else
                                {
                                    schemaDiscount.Price1C = itemModel.PriceC == 0 ? itemModel.Price : itemModel.PriceC;
                                }
                            }
                        }
                        else
                        {
                            // Percent-off pricing: Price × (1 − percent / 100). A 100 percent
                            // discount gives 0, which falls back to the full Price; a 0 percent
                            // discount gives Price unchanged.
                            sPrice1_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice1 / 100);
                            if (sPrice1_calc == 0)
                            {
                                sPrice1_calc = itemModel.Price;
                            }

                            // Levels A, B and C discount their own price when it is non-zero and
                            // the regular Price otherwise; unlike the base price they have no zero
                            // fallback, so 100 percent off yields 0.
                            if (itemModel.PriceA != 0)
                            {
                                sPrice1A_calc = itemModel.PriceA * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice1A / 100);
                            }
                            else
                            {
                                sPrice1A_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice1A / 100);
                            }

                            if (itemModel.PriceB != 0)
                            {
                                sPrice1B_calc = itemModel.PriceB * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice1B / 100);
                            }
                            else
                            {
                                sPrice1B_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice1B / 100);
                            }

                            if (itemModel.PriceC != 0)
                            {
                                sPrice1C_calc = itemModel.PriceC * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice1C / 100);
                            }
                            else
                            {
                                sPrice1C_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice1C / 100);
                            }

                            // Only the percent-off branch rounds, to
                            // GlobalParameters.PriceDecimalRound places with halves away from
                            // zero; e.g. with 2 places 1.125 becomes 1.13. Fixed-price branches
                            // keep the discount's values unrounded.
                            schemaDiscount.Price1 = Math.Round(sPrice1_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price1A = Math.Round(sPrice1A_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price1B = Math.Round(sPrice1B_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price1C = Math.Round(sPrice1C_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        }
                    }

                    //Level 2

                    if (itemModel.QuantityDiscount.Quantity2 > 0)
                    {
                        // Level 2 repeats the level 1 rules with Quantity2 and the level 2 prices
                        // and percentages, reusing the working variables.
                        if (!isMixAndMatchByAmount)
                        {
                            // Fixed level 2 prices, each falling back to the matching item price
                            // level, or the regular Price, when zero.
                            if (itemModel.QuantityDiscount.DiscountOddItems)
                            {
                                schemaDiscount.Price2 = itemModel.QuantityDiscount.Price2;
                                if (schemaDiscount.Price2 == 0)
                                {
                                    schemaDiscount.Price2 = itemModel.Price;
                                }

                                if (itemModel.QuantityDiscount.Price2A != 0)
                                {
                                    schemaDiscount.Price2A = itemModel.QuantityDiscount.Price2A;
                                }
                                else
                                {
                                    schemaDiscount.Price2A = itemModel.PriceA == 0 ? itemModel.Price : itemModel.PriceA;
                                }

                                if (itemModel.QuantityDiscount.Price2B != 0)
                                {
                                    schemaDiscount.Price2B = itemModel.QuantityDiscount.Price2B;
                                }
                                else
                                {
                                    schemaDiscount.Price2B = itemModel.PriceB == 0 ? itemModel.Price : itemModel.PriceB;
                                }

                                if (itemModel.QuantityDiscount.Price2C != 0)
                                {
                                    schemaDiscount.Price2C = itemModel.QuantityDiscount.Price2C;
                                }
                                else
                                {
                                    schemaDiscount.Price2C = itemModel.PriceC == 0 ? itemModel.Price : itemModel.PriceC;
                                }
                            }
                            else
                            {
                                schemaDiscount.Price2 = (itemModel.QuantityDiscount.Price2 * (decimal)itemModel.QuantityDiscount.Quantity2 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity2 - itemModel.QuantityDiscount.Quantity2))) / (decimal)itemModel.QuantityDiscount.Quantity2;
                                //qdPrice * quantity + price item ** odd item ** / quantity

                                if (schemaDiscount.Price2 == 0)
                                {
                                    // As at level 1, the weighting term multiplies Price by zero,
                                    // so Price2 comes out equal to QuantityDiscount.Price2; e.g.
                                    // Price2 7 and Quantity2 4 give 28 / 4 = 7. A zero result
                                    // falls back to Price.
                                    schemaDiscount.Price2 = itemModel.Price;
                                }

                                // A non-zero Price2A goes through the same weighting; zero uses
                                // PriceA, or Price when PriceA is zero.
                                if (itemModel.QuantityDiscount.Price2A != 0)
                                {
                                    schemaDiscount.Price2A = (itemModel.QuantityDiscount.Price2A * (decimal)itemModel.QuantityDiscount.Quantity2 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity2 - itemModel.QuantityDiscount.Quantity2))) / (decimal)itemModel.QuantityDiscount.Quantity2;
                                }
                                else
                                {
                                    schemaDiscount.Price2A = itemModel.PriceA == 0 ? itemModel.Price : itemModel.PriceA;
                                }

                                if (itemModel.QuantityDiscount.Price2B != 0)
                                {
                                    schemaDiscount.Price2B = (itemModel.QuantityDiscount.Price2B * (decimal)itemModel.QuantityDiscount.Quantity2 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity2 - itemModel.QuantityDiscount.Quantity2))) / (decimal)itemModel.QuantityDiscount.Quantity2;
                                }
                                else
                                {
                                    schemaDiscount.Price2B = itemModel.PriceB == 0 ? itemModel.Price : itemModel.PriceB;
                                }

                                if (itemModel.QuantityDiscount.Price2C != 0)
                                {
                                    schemaDiscount.Price2C = (itemModel.QuantityDiscount.Price2C * (decimal)itemModel.QuantityDiscount.Quantity2 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity2 - itemModel.QuantityDiscount.Quantity2))) / (decimal)itemModel.QuantityDiscount.Quantity2;
                                }
                                else
                                {
                                    schemaDiscount.Price2C = itemModel.PriceC == 0 ? itemModel.Price : itemModel.PriceC;
                                }
                            }
                        }
                        else
                        {
                            // Level 2 percent off of the regular Price, with zero falling back to
                            // Price as at level 1.
                            sPrice1_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice2 / 100);
                            if (sPrice1_calc == 0)
                            {
                                sPrice1_calc = itemModel.Price;
                            }

                            // Price levels A, B and C use their own price when set, otherwise
                            // Price, with no zero fallback.
                            if (itemModel.PriceA != 0)
                            {
                                sPrice1A_calc = itemModel.PriceA * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice2A / 100);
                            }
                            else
                            {
                                sPrice1A_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice2A / 100);
                            }

                            if (itemModel.PriceB != 0)
                            {
                                sPrice1B_calc = itemModel.PriceB * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice2B / 100);
                            }
                            else
                            {
                                sPrice1B_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice2B / 100);
                            }

                            if (itemModel.PriceC != 0)
                            {
                                sPrice1C_calc = itemModel.PriceC * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice2C / 100);
                            }
                            else
                            {
                                sPrice1C_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice2C / 100);
                            }

                            // Rounded like level 1 before being stored as the level 2 prices.
                            schemaDiscount.Price2 = Math.Round(sPrice1_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price2A = Math.Round(sPrice1A_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price2B = Math.Round(sPrice1B_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price2C = Math.Round(sPrice1C_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        }
                    }

                    //Level 3

                    if (itemModel.QuantityDiscount.Quantity3 > 0)
                    {
                        // Level 3 follows the same rules with Quantity3 and the level 3 fields.
                        if (!isMixAndMatchByAmount)
                        {
                            // Fixed level 3 prices with the same zero fallbacks as the earlier
                            // levels.
                            if (itemModel.QuantityDiscount.DiscountOddItems)
                            {
                                schemaDiscount.Price3 = itemModel.QuantityDiscount.Price3;
                                if (schemaDiscount.Price3 == 0)
                                {
                                    schemaDiscount.Price3 = itemModel.Price;
                                }

                                if (itemModel.QuantityDiscount.Price3A != 0)
                                {
                                    schemaDiscount.Price3A = itemModel.QuantityDiscount.Price3A;
                                }
                                else
                                {
                                    schemaDiscount.Price3A = itemModel.PriceA == 0 ? itemModel.Price : itemModel.PriceA;
                                }

                                if (itemModel.QuantityDiscount.Price3B != 0)
                                {
                                    schemaDiscount.Price3B = itemModel.QuantityDiscount.Price3B;
                                }
                                else
                                {
                                    schemaDiscount.Price3B = itemModel.PriceB == 0 ? itemModel.Price : itemModel.PriceB;
                                }

                                if (itemModel.QuantityDiscount.Price3C != 0)
                                {
                                    schemaDiscount.Price3C = itemModel.QuantityDiscount.Price3C;
                                }
                                else
                                {
                                    schemaDiscount.Price3C = itemModel.PriceC == 0 ? itemModel.Price : itemModel.PriceC;
                                }
                            }
                            else
                            {
                                schemaDiscount.Price3 = (itemModel.QuantityDiscount.Price3 * (decimal)itemModel.QuantityDiscount.Quantity3 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity3 - itemModel.QuantityDiscount.Quantity3))) / (decimal)itemModel.QuantityDiscount.Quantity3;
                                // The weighted level 3 price equals QuantityDiscount.Price3, e.g.
                                // Price3 6 and Quantity3 5 give 30 / 5 = 6; zero falls back to
                                // Price.
                                if (schemaDiscount.Price3 == 0)
                                {
                                    schemaDiscount.Price3 = itemModel.Price;
                                }

                                // Non-zero level 3 A, B and C prices go through the same
                                // weighting; zero ones fall back to the item price level or Price.
                                if (itemModel.QuantityDiscount.Price3A != 0)
                                {
                                    schemaDiscount.Price3A = (itemModel.QuantityDiscount.Price3A * (decimal)itemModel.QuantityDiscount.Quantity3 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity3 - itemModel.QuantityDiscount.Quantity3))) / (decimal)itemModel.QuantityDiscount.Quantity3;
                                }
                                else
                                {
                                    schemaDiscount.Price3A = itemModel.PriceA == 0 ? itemModel.Price : itemModel.PriceA;
                                }

                                if (itemModel.QuantityDiscount.Price3B != 0)
                                {
                                    schemaDiscount.Price3B = (itemModel.QuantityDiscount.Price3B * (decimal)itemModel.QuantityDiscount.Quantity3 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity3 - itemModel.QuantityDiscount.Quantity3))) / (decimal)itemModel.QuantityDiscount.Quantity3;
                                }
                                else
                                {
                                    schemaDiscount.Price3B = itemModel.PriceB == 0 ? itemModel.Price : itemModel.PriceB;
                                }

                                if (itemModel.QuantityDiscount.Price3C != 0)
                                {
                                    schemaDiscount.Price3C = (itemModel.QuantityDiscount.Price3C * (decimal)itemModel.QuantityDiscount.Quantity3 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity3 - itemModel.QuantityDiscount.Quantity3))) / (decimal)itemModel.QuantityDiscount.Quantity3;
                                }
                                else
                                {
                                    schemaDiscount.Price3C = itemModel.PriceC == 0 ? itemModel.Price : itemModel.PriceC;
                                }
                            }
                        }
                        else
                        {
                            // Level 3 percent off, with a zero result falling back to Price.
                            sPrice1_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice3 / 100);
                            if (sPrice1_calc == 0)
                            {
                                sPrice1_calc = itemModel.Price;
                            }

                            // Price levels A, B and C discount their own price when non-zero,
                            // otherwise Price.
                            if (itemModel.PriceA != 0)
                            {
                                sPrice1A_calc = itemModel.PriceA * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice3A / 100);
                            }
                            else
                            {
                                sPrice1A_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice3A / 100);
                            }

                            if (itemModel.PriceB != 0)
                            {
                                sPrice1B_calc = itemModel.PriceB * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice3B / 100);
                            }
                            else
                            {
                                sPrice1B_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice3B / 100);
                            }

                            if (itemModel.PriceC != 0)
                            {
                                sPrice1C_calc = itemModel.PriceC * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice3C / 100);
                            }
                            else
                            {
                                sPrice1C_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice3C / 100);
                            }

                            // Rounded away from zero to PriceDecimalRound places, as at the
                            // earlier levels.
                            schemaDiscount.Price3 = Math.Round(sPrice1_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price3A = Math.Round(sPrice1A_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price3B = Math.Round(sPrice1B_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price3C = Math.Round(sPrice1C_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        }
                    }

                    //Level 4

                    if (itemModel.QuantityDiscount.Quantity4 > 0)
                    {
                        // Level 4 follows the same rules with Quantity4 and the level 4 fields.
                        if (!isMixAndMatchByAmount)
                        {
                            // Fixed level 4 prices, each falling back to the item price level or
                            // Price when zero.
                            if (itemModel.QuantityDiscount.DiscountOddItems)
                            {
                                schemaDiscount.Price4 = itemModel.QuantityDiscount.Price4;
                                if (schemaDiscount.Price4 == 0)
                                {
                                    schemaDiscount.Price4 = itemModel.Price;
                                }

                                if (itemModel.QuantityDiscount.Price4A != 0)
                                {
                                    schemaDiscount.Price4A = itemModel.QuantityDiscount.Price4A;
                                }
                                else
                                {
                                    schemaDiscount.Price4A = itemModel.PriceA == 0 ? itemModel.Price : itemModel.PriceA;
                                }

                                if (itemModel.QuantityDiscount.Price4B != 0)
                                {
                                    schemaDiscount.Price4B = itemModel.QuantityDiscount.Price4B;
                                }
                                else
                                {
                                    schemaDiscount.Price4B = itemModel.PriceB == 0 ? itemModel.Price : itemModel.PriceB;
                                }

                                if (itemModel.QuantityDiscount.Price4C != 0)
                                {
                                    schemaDiscount.Price4C = itemModel.QuantityDiscount.Price4C;
                                }
                                else
                                {
                                    schemaDiscount.Price4C = itemModel.PriceC == 0 ? itemModel.Price : itemModel.PriceC;
                                }
                            }
                            else
                            {
                                schemaDiscount.Price4 = (itemModel.QuantityDiscount.Price4 * (decimal)itemModel.QuantityDiscount.Quantity4 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity4 - itemModel.QuantityDiscount.Quantity4))) / (decimal)itemModel.QuantityDiscount.Quantity4;
                                // The weighted level 4 price equals QuantityDiscount.Price4, e.g.
                                // Price4 5 and Quantity4 10 give 50 / 10 = 5; zero falls back to
                                // Price.
                                if (schemaDiscount.Price4 == 0)
                                {
                                    schemaDiscount.Price4 = itemModel.Price;
                                }

                                // Non-zero level 4 A, B and C prices go through the same
                                // weighting; zero ones fall back as before.
                                if (itemModel.QuantityDiscount.Price4A != 0)
                                {
                                    schemaDiscount.Price4A = (itemModel.QuantityDiscount.Price4A * (decimal)itemModel.QuantityDiscount.Quantity4 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity4 - itemModel.QuantityDiscount.Quantity4))) / (decimal)itemModel.QuantityDiscount.Quantity4;
                                }
                                else
                                {
                                    schemaDiscount.Price4A = itemModel.PriceA == 0 ? itemModel.Price : itemModel.PriceA;
                                }

                                if (itemModel.QuantityDiscount.Price4B != 0)
                                {
                                    schemaDiscount.Price4B = (itemModel.QuantityDiscount.Price4B * (decimal)itemModel.QuantityDiscount.Quantity4 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity4 - itemModel.QuantityDiscount.Quantity4))) / (decimal)itemModel.QuantityDiscount.Quantity4;
                                }
                                else
                                {
                                    schemaDiscount.Price4B = itemModel.PriceB == 0 ? itemModel.Price : itemModel.PriceB;
                                }

                                if (itemModel.QuantityDiscount.Price4C != 0)
                                {
                                    schemaDiscount.Price4C = (itemModel.QuantityDiscount.Price4C * (decimal)itemModel.QuantityDiscount.Quantity4 + (itemModel.Price * (decimal)(itemModel.QuantityDiscount.Quantity4 - itemModel.QuantityDiscount.Quantity4))) / (decimal)itemModel.QuantityDiscount.Quantity4;
                                }
                                else
                                {
                                    schemaDiscount.Price4C = itemModel.PriceC == 0 ? itemModel.Price : itemModel.PriceC;
                                }
                            }
                        }
                        else
                        {
                            // Level 4 percent off of the regular Price, with a zero result falling
                            // back to Price.
                            sPrice1_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice4 / 100);
                            if (sPrice1_calc == 0)
                            {
                                sPrice1_calc = itemModel.Price;
                            }

                            // Price levels A, B and C use their own price when set, otherwise
                            // Price, with no zero fallback.
                            if (itemModel.PriceA != 0)
                            {
                                sPrice1A_calc = itemModel.PriceA * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice4A / 100);
                            }
                            else
                            {
                                sPrice1A_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice4A / 100);
                            }

                            if (itemModel.PriceB != 0)
                            {
                                sPrice1B_calc = itemModel.PriceB * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice4B / 100);
                            }
                            else
                            {
                                sPrice1B_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice4B / 100);
                            }

                            if (itemModel.PriceC != 0)
                            {
                                sPrice1C_calc = itemModel.PriceC * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice4C / 100);
                            }
                            else
                            {
                                sPrice1C_calc = itemModel.Price * (decimal)(1 - itemModel.QuantityDiscount.PercentOffPrice4C / 100);
                            }

                            // Rounded like the other percent-off levels before being stored as the
                            // level 4 prices.
                            schemaDiscount.Price4 = Math.Round(sPrice1_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price4A = Math.Round(sPrice1A_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price4B = Math.Round(sPrice1B_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                            schemaDiscount.Price4C = Math.Round(sPrice1C_calc, GlobalParameters.PriceDecimalRound, MidpointRounding.AwayFromZero);
                        }
                    }
                }
            }

            // For other discount types, or a null QuantityDiscount, this is the untouched model at
            // level None with no prices filled.
            return schemaDiscount;
        }
    }
}
