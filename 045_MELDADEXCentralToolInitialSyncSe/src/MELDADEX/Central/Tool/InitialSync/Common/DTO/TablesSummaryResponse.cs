/*
 * Lists the tables with their page counts, and a page size alongside them.
 */
using System.Collections.Generic;
using MELDADEX.Central.Tool.InitialSync.Common.Models;

namespace MELDADEX.Central.Tool.InitialSync.Common.DTO
{
    public class TablesSummaryResponse
    {
        public List<TablePage> TablesInfo { get; set; }

        public int PageSize { get; set; }
    }
}
