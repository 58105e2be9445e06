/*
 * Names another table and pairs of column names; both properties start null.
 */
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Admin.UiControllers.Models
{
    public class TableLink
    {
        public TableLink() { }

        public IEnumerable<Tuple<string, string>> Columns { get; set; }

        public string OtherTableName { get; set; }
    }
}
