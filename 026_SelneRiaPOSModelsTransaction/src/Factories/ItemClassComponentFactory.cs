/*
 * Reads the ItemClassComponent rows of one item class through a parameterized query, using a
 * single shared factory instance.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction.Factories
{
    /// <summary>
    /// Factory for the ItemClassComponent table: the items of a matrix item class.
    /// </summary>
    internal class ItemClassComponentFactory : FactoryBase<IItemClassComponent, ItemClassComponentModel>, IItemClassComponentFactory
    {
        private static ItemClassComponentFactory instance;

        private ItemClassComponentFactory() : base() { }

        /// <summary>
        /// Created on first use and shared afterwards; the private constructor prevents other
        /// instances.
        /// </summary>
        public static ItemClassComponentFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ItemClassComponentFactory();
                }
                return instance;
            }
        }

        protected override string TableName
        {
            get { return "ItemClassComponent"; }
        }

        public IEnumerable<IItemClassComponent> GetComponentsByItemClassID(int itemClassId)
        {
            // The command has no connection of its own here; it is handed to OnExecuteQuery to
            // run.
            using (var command = new SqlCommand("SELECT * FROM ItemClassComponent WHERE ItemClassID = @ItemClassID"))
            {
                // The ID travels as a parameter, not as text in the SQL, and AddWithValue types it
                // from the int, so ItemClassID is compared as an integer.
                command.Parameters.AddWithValue("@ItemClassID", itemClassId);
                return OnExecuteQuery(command);
            }
        }
    }
}
