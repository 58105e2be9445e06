using System;
using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Tool.ConsistencyChecker.Common.Models;

namespace MELDADEX.Central.Tool.ConsistencyChecker.Common.Helpers
{
    /// <summary>
    /// The store-numbered central tables the consistency check compares, by name (any case): the
    /// transactions by number and time, their entries by ID (within a span of transactions).
    /// </summary>
    public static class TableHelper
    {
        public static readonly Dictionary<string, TableInfo> TableInfos = new[]
        {
            new TableInfo { TableName = "Transaction", CompareColumn = "TransactionNumber", TimeColumn = "Time" },
            new TableInfo { TableName = "TransactionEntry", CompareColumn = "ID", TimeColumn = "TransactionTime" },
        }.ToDictionary(o => o.TableName, StringComparer.OrdinalIgnoreCase);
    }
}
