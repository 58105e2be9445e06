/*
 * Opens the store with the connection string, keeps it in a static field, then fetches item 1 four
 * times, each call asking for more related data. GetById passes an empty include list to the item
 * service.
 */
using MELDADEX.Store.Core.EntityFramework.Models;


namespace SelectSingleItem
{
    internal partial class Program
    {
        static string connectionString = "Server=.\\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=nonsense;";

        /// <summary>
        /// Shared by the lookups; Main assigns it first, since calling them earlier would
        /// dereference null.
        /// </summary>
        static MELDADEX.Store.Core.EntityFramework.MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {
            _storeEntityFramework = new MELDADEX.Store.Core.EntityFramework.MELDADEXStoreEntityFramework(connectionString);

            var item = GetById(1);
            var itemWithDepartment = GetByIdIncludingDepartment(1);
            var itemWithDepartmentAndCategory = GetByIdIncludingDepartment_Category(1);
            var itemWithDepartmentAndCategoryAndKits = GetByIdIncludingDepartment_Category_Kits(1);
        }

        private static ItemModel GetById(int itemId)
        {
            // An empty array asks for no related items alongside the item.
            var include = new MELDADEX.Store.Core.EntityFramework.Enums.RelatedItem[]
            {
            };
            return _storeEntityFramework.ItemService.Get(itemId, include);
        }
    }
}
