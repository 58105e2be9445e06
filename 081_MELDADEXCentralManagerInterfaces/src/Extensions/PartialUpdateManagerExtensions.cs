using System.Linq;
using Microsoft.Practices.ObjectBuilder2;

namespace MELDADEX.Central.Manager.Interfaces.Extensions
{
    public static class PartialUpdateManagerExtensions
    {
        public static string GenerateUpdateSql<T>(this IPartialUpdateManager pum, T before, T after)
            => pum.GetChangedFields(before, after)
                .Select(s => s + " = @" + s)
                .JoinStrings(", ");

        public static string GenerateUpdateSql(this System.Collections.Generic.IEnumerable<string> fields)
            => fields
                .Select(s => s + " = @" + s)
                .JoinStrings(", ");

        public static string GenerateUpdateSql(this System.Collections.Generic.IDictionary<string, System.Func<object, object>> fields)
            => fields.Keys
                .Select(key => key + " = @" + key)
                .JoinStrings(", ");
    }
}
