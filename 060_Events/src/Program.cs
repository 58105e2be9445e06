/*
 * Creates a stock item in the store, then walks it through the item model's change and save events
 * by hand. Main subscribes four handlers, raises Changing and Changed for the Quantity change, and
 * updates the item and raises Saved only when the saving hook returns false. Each handler shows a
 * message box, and the Saved handler also writes an audit log entry.
 */
using MELDADEX.Store.Core.EntityFramework;
using MELDADEX.Store.Core.EntityFramework.Common;
using MELDADEX.Store.Core.EntityFramework.Enums;
using MELDADEX.Store.Core.EntityFramework.Models;
using System;
using System.ComponentModel;
using System.Windows;

namespace Events
{
    class Program
    {
        /// <summary>
        /// Uses the "MELDADEXSampleTest" entry from the application config; the null-conditional
        /// access yields null when that entry is missing, which selects the literal fallback.
        /// </summary>
        private static string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["MELDADEXSampleTest"]?.ConnectionString
            ?? @"Server=dbhost.example\SQLEXPRESS;Initial Catalog=MELDADEXSampleTest;Persist Security Info=False;User ID=sa;Password=<PASSWORD>;";

        /// <summary>
        /// Assigned once at the start of Main and read later by ItemModelEvent_Saved, so it must be
        /// set before any save is raised.
        /// </summary>
        private static MELDADEXStoreEntityFramework _storeEntityFramework = null;

        static void Main(string[] args)
        {           
            _storeEntityFramework = new MELDADEXStoreEntityFramework(connectionString);

            ItemModel item = InitItemModel();
            // The id returned by Create is stored on the item, so the later Update call receives
            // the item with that id.
            item.Id = _storeEntityFramework.ItemService.Create(item);

            item.ItemModelEvent_Changing += ItemModelEvent_Changing;
            item.ItemModelEvent_Changed  += ItemModelEvent_Changed;
            item.ItemModelEvent_Saving   += ItemModelEvent_Saving;
            item.ItemModelEvent_Saved    += ItemModelEvent_Saved;
            // Quantity goes from 1000 to 1100; the Changing and Changed events for it are raised
            // explicitly on the next two lines.
            item.Quantity = 1100; 

            item.OnItemEvent_Changing("Quantity");
            item.OnItemEvent_Changed("Quantity");
            // Update and the Saved event run only when OnItemEvent_Saving returns false.
            if (!item.OnItemEvent_Saving())
            {
                _storeEntityFramework.ItemService.Update(item);
                item.OnItemEvent_Saved();
            }
        }

        private static ItemModel InitItemModel()
        {
            ItemModel item = new ItemModel()
            {
                ItemLookupCode = GetUniqueKey(),
                Description = "these is Description",
                SubDescription1 = "these is SubDescription1",
                SubDescription2 = "these is SubDescription2",
                SubDescription3 = "these is SubDescription3",
                ItemType = ItemType.Stock,
                DateCreated = DateTime.Now,
                Quantity = 1000.0,
                Price = 500
            };

            return item;
        }

        private static string GetUniqueKey(int length = 10, bool bToUpper = true)
        {
            string characters = String.Empty;
            // Each pass appends the hex form of a GUID string's hash code, up to 8 characters with
            // no leading zeros. For length 10 this takes at least two passes, and the first 10
            // characters are kept.
            while (characters.Length < length)
                characters += Guid.NewGuid().ToString().GetHashCode().ToString("x");

            // When length is zero or negative the loop never runs, so characters stays empty and
            // this check throws.
            if (length <= 0 || length > characters.Length)
                throw new ArgumentException("Length must be between 1 and " + characters.Length);

            string output = characters.Substring(0, length);
            return bToUpper ? output.ToUpper() : output;
        }

        #region Test EventHandler
        static void ItemModelEvent_Changing(ItemModel item, string propertyName, CancelEventArgs e)
        {           
            MessageBox.Show("Item Events:" + "\n\t " + "ItemModelEvent_Changing", "ConsoleAppDemo.Events");
        }

        static void ItemModelEvent_Changed(ItemModel item, string propertyName)
        {
            MessageBox.Show("Item Events:" + "\n\t " + "OnItemModelEvent_Changed", "ConsoleAppDemo.Events");
        }

        static void ItemModelEvent_Saving(object sender, CancelEventArgs e)
        {            
            MessageBox.Show("Item Events:" + "\n\t " + "OnItemModelEvent_Saving", "ConsoleAppDemo.Events");
        }

        static void ItemModelEvent_Saved(ItemModel item)
        {            
            MessageBox.Show("Item Events:" + "\n\t " + "OnItemModelEvent_Saved", "ConsoleAppDemo.Events");
            // Writes the audit entry only from this handler, so it is logged only when the saved
            // event is raised.
            _storeEntityFramework.AuditLogService.CreateAndSaveAuditLog(AuditLogOperationExtended.Update_Stock, 0, "Item Changed", null);
        }
        #endregion
    }
}
