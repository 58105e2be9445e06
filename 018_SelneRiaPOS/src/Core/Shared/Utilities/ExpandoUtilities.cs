using System;
using System.Linq;

namespace SelneRia.POS.Core.Shared.Utilities
{
    /// <summary>
    /// Maps the simple .NET types that PropertyBag writes as plain XML values to their XML type
    /// names and back.
    /// </summary>
    public static class ExpandoUtilities
    {
        private static readonly Tuple<Type, string>[] xmlTypes =
        {
            Tuple.Create(typeof(string), "string"),
            Tuple.Create(typeof(int), "integer"),
            Tuple.Create(typeof(long), "long"),
            Tuple.Create(typeof(decimal), "decimal"),
            Tuple.Create(typeof(double), "double"),
            Tuple.Create(typeof(float), "float"),
            Tuple.Create(typeof(bool), "boolean"),
            Tuple.Create(typeof(DateTime), "datetime"),
            Tuple.Create(typeof(byte), "byte"),
        };

        /// <summary>
        /// Null for a type without a simple XML form; PropertyBag serializes those itself.
        /// </summary>
        public static string MapTypeToXmlType(Type type)
        {
            return xmlTypes.FirstOrDefault(t => t.Item1 == type)?.Item2;
        }

        public static Type MapXmlTypeToType(string xmlType)
        {
            return xmlTypes.FirstOrDefault(t => t.Item2 == xmlType)?.Item1 ?? typeof(string);
        }

        /// <summary>
        /// Finds a type by its full name in the loaded assemblies.
        /// </summary>
        public static Type GetTypeFromName(string typeName)
        {
            return Type.GetType(typeName)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
        }
    }
}
