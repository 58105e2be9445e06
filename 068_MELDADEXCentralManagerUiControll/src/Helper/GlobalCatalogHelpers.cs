using System;
using System.Linq;

namespace MELDADEX.Central.Manager.UiControllers.Helper
{
    /// <summary>
    /// The tables whose rows head office tracks per store in GlobalCatalog: the entities store
    /// groups are assigned to, and the records they refer to.
    /// </summary>
    public static class GlobalCatalogHelpers
    {
        private static readonly string[] Tables =
        {
            "Item", "ItemTax", "Tax", "Supplier", "Department", "Category", "Schedule", "ItemMessage",
            "Tender", "QuantityDiscount", "Currency", "Kit", "Alias", "POA_Item", "SupplierList"
        };

        public static bool Contains(string tableName)
        {
            return Tables.Contains(tableName, StringComparer.OrdinalIgnoreCase);
        }
    }
}
