/*
 * Builds the store's Entity Framework context from a fixed connection string, then runs four item
 * lookups with the same search text. GetMulti reads the shared static context, so Main must assign
 * it first.
 */
namespace SelectMultipleItem {
    /// <summary>
    /// Purpose: Demonstrates calling to select multiple items
    /// </summary>
    internal partial class Program {
        private static string connectionString = "Server=.\\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=<password>;";
        /// <summary>
        /// Stays null until Main builds it; calling GetMulti before then throws a
        /// NullReferenceException.
        /// </summary>
        private static MELDADEX.Store.Core.EntityFramework.MELDADEXStoreEntityFramework _storeEntityFramework = null;

        private static void Main(string[] args) {

            // This must run before the lookups below.
            _storeEntityFramework = new MELDADEX.Store.Core.EntityFramework.MELDADEXStoreEntityFramework(connectionString);

            var items1 = GetMulti("demo%");
            var items2 = GetMultiIncludingDepartment("demo%");
            var items3 = GetByMultiIncludingDepartment_Category("demo%");
            var items4 = GetByMultiIncludingDepartment_Category_Kits("demo%");

        } // Main

        /// <summary>
        /// Passes the search text straight to the item service and returns its list as is.
        /// </summary>
        private static System.Collections.Generic.IList<MELDADEX.Store.Core.EntityFramework.Models.ItemModel> GetMulti(string itemLookupCodeOrDescription) {
            return _storeEntityFramework.ItemService.GetMulti(itemLookupCodeOrDescription);
        } // GetMulti

    } // Program
} // SelectMultipleItem
