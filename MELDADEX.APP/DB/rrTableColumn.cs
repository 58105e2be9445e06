using System;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// A column of a list: its name, the SQL field it reads, how it compares, the type of its
    /// source values, its table's relation, and whether it is hidden (filtered inside the list's
    /// query rather than over its result).
    /// </summary>
    public class rrTableColumn
    {
        public string Name { get; set; }

        public string Field { get; set; }

        public rrTableColumnType Type { get; set; }

        public rrRichContentSubType SubType { get; set; }

        public Type SourceColumnType { get; set; } = typeof(int);

        public rrTableRelation Relation { get; set; }

        public bool Hidden { get; set; }
    }
}
