using System;
using System.Collections.Generic;
using MELDADEX.Communication.Core.Models.Field;

namespace MELDADEX.Communication.Core.Helpers
{
    /// <summary>
    /// The foreign keys a job generator is given: for a table, the column a model's value is in
    /// (the foreign field's ReferenceReturn) and that value, the key to send. Empty gives none,
    /// so foreign fields are left out of the jobs; a generator that reads a database looks the
    /// keys it is not given up there.
    /// </summary>
    public class ForeignKeyHolder
    {
        private readonly Dictionary<Tuple<string, string, string>, object> keys = new Dictionary<Tuple<string, string, string>, object>();

        public static ForeignKeyHolder Empty => new ForeignKeyHolder();

        public void SetForeignKey(string table, string fetch, string value, object key)
        {
            keys[Key(table, fetch, value)] = key;
        }

        /// <summary>
        /// The key for the value a model holds for the field; null when there is none.
        /// </summary>
        public virtual object GetForeignKey(ForeignField foreignField, string value)
        {
            return keys.TryGetValue(Key(foreignField.ReferenceTable, foreignField.ReferenceReturn, value), out var key) ? key : null;
        }

        private static Tuple<string, string, string> Key(string table, string fetch, string value)
        {
            return Tuple.Create((table ?? string.Empty).ToUpperInvariant(), (fetch ?? string.Empty).ToUpperInvariant(), value);
        }
    }
}
