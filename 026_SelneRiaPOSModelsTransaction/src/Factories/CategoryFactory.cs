/*
 * Gives cached access to the "Category" table through the shared factory base, and checks whether
 * a category code exists by querying the database directly rather than the cache.
 */
using SelneRia.POS.Core.Shared.Contracts.Factories;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class CategoryFactory : CacheableFactoryBase<ICategory, CategoryModel>, ICategoryFactory
    {
        private static ICategoryFactory instance;

        private CategoryFactory()
        {
            SynchronizeUsingDBTimeStamp = false;
            IsIgnoreSynchronizeCache = true;
        }

        public static ICategoryFactory Instance
        {
            get
            {
                if ((instance) == null)
                {
                    instance = new CategoryFactory();
                }
                return instance;
            }
        }

        protected override string TableName => "Category";

        /// <summary>
        /// Each single quote is doubled before the code goes into the SQL literal, so O'Neil
        /// becomes O''Neil. A null code interpolates as an empty string. The check is true only
        /// when the scalar result is non-null and its string form is "True".
        /// </summary>
        public bool ValidateCode(string categoryCode)
        {
            var safeCode = categoryCode?.Replace("'", "''");
            var returnValue = OnExecuteScalar($"SELECT CAST(CASE WHEN EXISTS(SELECT * FROM[dbo].[Category] where [code] = '{safeCode}') THEN 1 ELSE 0 END AS BIT)");
            return returnValue != null && returnValue.ToString() == "True";
        }
    }
}
