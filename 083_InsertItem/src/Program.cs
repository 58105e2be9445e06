using System;
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;

namespace InsertItem
{
    class Program
    {
        private static string connectionString = "Server=.\\SQL2016;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=nonsense;";
        /// <summary>
        /// Set in Main before any Create helper runs, and all of them rely on it.
        /// </summary>
        private static MELDADEXStoreEntityFramework _storeEntityFramework = null;
        static void Main(string[] args)
        {
            //create an instance of the MELDADEXStoreEntityFramwork class
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            //create a new item with no linked department and no new department
            int res1 = CreateNewItem();

            //create a new item with a linked department id of "3"
            int res2 = CreateNewItemWithLinkedDepartmentId();

            //create a new item with a link to a department that does not exist in the Departments table
            //this will create new Department
            int res3 = CreateNewItemWithCreateNewDepartment();
        }

        private static ItemModel InitItemModel()
        {
            // Each call draws a fresh lookup code, so the three items never share one.
            var itemModel = new ItemModel()
            {
                ItemLookupCode = GetUniqueKey(10),
                Description = "these is Description",
                SubDescription1 = "these is SubDescription1",
                SubDescription2 = "these is SubDescription2",
                SubDescription3 = "these is SubDescription3",    
                ItemType = ItemType.Inventory,
                DateCreated=DateTime.Now,
                Quantity=1000,
                Price=500
            };

            return itemModel;
        }

        private static DepartmentModel InitDepartmentModel()
        {
            var departmentMode = new DepartmentModel()
            {
                Code = GetUniqueKey(10),
                Name = "These is the name"             
            };
            return departmentMode;

        }

        private static int CreateNewItem()
        {
            var itemModel = InitItemModel();
            return _storeEntityFramework.ItemService.Create(itemModel);
        }

        private static int CreateNewItemWithLinkedDepartmentId()
        {
            var itemModel = InitItemModel();
            itemModel.DepartmentId = 3;
            return _storeEntityFramework.ItemService.Create(itemModel);
        }

        private static int CreateNewItemWithCreateNewDepartment()
        {
            var itemModel = InitItemModel();
            // A department model is attached here in place of an id.
            itemModel.Department = InitDepartmentModel();
            return _storeEntityFramework.ItemService.Create(itemModel);
        }

        /// <summary>
        /// A utility function to generate a unique alpha-numeric key
        /// </summary>
        private static string GetUniqueKey(int length = 10, bool bToUpper = true)
        {
            string s = string.Empty;
            // Each pass appends the hash of a new GUID string as lowercase hex, up to 8 digits
            // with no leading zeros, so a length of 10 takes at least two passes before being cut
            // to 10.
            while (s.Length < length)
                s = s + Guid.NewGuid().ToString().GetHashCode().ToString("x");
            // With a length of zero or below the loop never runs, so s is empty and this throws.
            if (length <= 0 || length > s.Length)
                throw new ArgumentException("Length must be between 1 and " + s.Length);
            string str = s.Substring(0, length);
            // The "x" format gives lowercase digits, so only bToUpper makes the key upper case.
            return bToUpper ? str.ToUpper() : str;
        }
    }
}
