using System;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Tool.InitialSync.Common.Models;

namespace MELDADEX.Central.Tool.InitialSync.Common.Helpers
{
    /// <summary>
    /// The central tables a store's initial sync matches, by name (any case): the catalog tables,
    /// each told apart by its code.
    /// </summary>
    public static class TableHelper
    {
        public static readonly Dictionary<string, TableInfo> TableInfos = new[]
        {
            Table("Department", "Code"),
            Table("Category", "Code"),
            Table("Supplier", "Code"),
            Table("Tax", "Code"),
            Table("ItemTax", "Code"),
            Table("Item", "ItemLookupCode"),
            Table("ItemClass", "ItemLookupCode"),
        }.ToDictionary(o => o.TableName, StringComparer.OrdinalIgnoreCase);

        private static TableInfo Table(string name, params string[] compareColumns)
        {
            return new TableInfo { TableName = name, VersionNumber = 1, CompareColumns = compareColumns };
        }
    }
}
