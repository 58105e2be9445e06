/*
 * Reads item matrix classes from the ItemClass table in three ways: all rows with ClassType 0, one
 * row by lookup code, or a ClassType 0 search. The search matches description words or a
 * lookup-code prefix and is ordered by description. Each query goes to the base executor, which
 * maps rows to ItemClass models.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Helpers;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class ItemClassFactory : FactoryBase<IItemClass, ItemClassModel>, IItemClassFactory
    {
        /// <summary>
        /// Of the three queries, this one and the search filter on ClassType 0; the lookup-code
        /// query applies no type filter.
        /// </summary>
        private const string SQL_SELECT_ALL_ITEMMATRIX_SHORT = "SELECT * FROM [ItemClass] WHERE ClassType=0";
        private const string SQL_SELECT_BY_ILC = "SELECT * from [ItemClass] WHERE [ItemLookupCode]=@ItemLookupCode";
        private const string SQL_SELECT_ITEMS_FOR_MATRIX = "SELECT * FROM [ItemClass]";
        private static IItemClassFactory instance = null;

        private ItemClassFactory()
        { }

        public static IItemClassFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ItemClassFactory();
                }
                return instance;
            }
        }

        protected override string TableName { get { return "ItemClass"; } }

        public IEnumerable<IItemClass> GetAllMatrixItems()
        {
            return OnExecuteQuery(SQL_SELECT_ALL_ITEMMATRIX_SHORT);
        }

        public IItemClass GetByItemLookupCode(string itemLookupCode)
        {
            SqlCommand cmdSelectByID = new SqlCommand(SQL_SELECT_BY_ILC);
            cmdSelectByID.Parameters.AddWithValue("@ItemLookupCode", itemLookupCode);

            // Returns the first matching row; what comes back when nothing matches is decided by
            // OnGetFirstModel.
            return OnGetFirstModel(cmdSelectByID);
        }

        public IEnumerable<IItemClass> GetItemMatrixByCriteria(string searchCriteria)
        {
            string sqlSelectStr = SQL_SELECT_ITEMS_FOR_MATRIX;

            // The description clause comes from DbHelper, and the lookup-code prefix match is ORed
            // onto it. Both sit inside the parentheses built below, so the ClassType filter
            // applies to either match.
            string SqlWhereStr = DbHelper.GetSqlWhereFromSearchString(new string[] { "[Description]" }, searchCriteria)
			                     + " OR [ItemLookupCode] LIKE @SearchCriteria + '%' ";

            string SqlOrderBy = " ORDER BY [Description]";

            // Example: for "red" this builds SELECT * FROM [ItemClass] WHERE (<description clause>
            // OR [ItemLookupCode] LIKE @SearchCriteria + '%' ) AND ClassType = 0 ORDER BY
            // [Description], which matches lookup codes starting with "red".
            string finalSql = sqlSelectStr + " WHERE (" + SqlWhereStr + ") AND ClassType = 0" + SqlOrderBy;

            SqlCommand cmdSelect = new SqlCommand(finalSql);
            // A null criterion becomes an empty string, so the prefix test then matches every
            // lookup code.
            cmdSelect.Parameters.AddWithValue("@SearchCriteria", (object)searchCriteria ?? string.Empty);

            return OnExecuteQuery(cmdSelect);
        }

    }
}
