/*
 * Builds the SET list of a SQL UPDATE, with each field written as "name = @name" and the fields
 * joined by ", ". The field names come from the changed fields between two instances, a plain name
 * sequence, or the keys of a getter dictionary.
 */
using System.Linq;

namespace MELDADEX.Central.Manager.Interfaces.Extensions
{
    public static class PartialUpdateManagerExtensions
    {
        public static string GenerateUpdateSql<T>(this IPartialUpdateManager pum, T before, T after)
            => string.Join(", ", pum.GetChangedFields(before, after)
                .Select(s => s + " = @" + s));

        public static string GenerateUpdateSql(this System.Collections.Generic.IEnumerable<string> fields)
            => string.Join(", ", fields
                .Select(s => s + " = @" + s));

        public static string GenerateUpdateSql(this System.Collections.Generic.IDictionary<string, System.Func<object, object>> fields)
            => string.Join(", ", fields.Keys
                .Select(key => key + " = @" + key));
    }
}
